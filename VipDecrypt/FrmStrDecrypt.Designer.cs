using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using albeLix.Tools.Infrastructure;
using Newtonsoft.Json;
using albeLix.Tools.Infrastructure.WebApi;

namespace VipDecrypt
{
	public partial class FrmStrDecrypt : Form
	{
		private IContainer components = null;

		private TextBox txtVipEn;

		private TextBox txtVipDe;

		private Label label1;

		private TextBox txtOperEn;

		private TextBox txtOperDe;

		private Label label2;

		private Button btnVipEn;

		private Button btnVipDe;

		private Button btnOperEn;

		private Label label3;

		private Label label4;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtVipEn = new TextBox();
			this.txtVipDe = new TextBox();
			this.label1 = new Label();
			this.txtOperEn = new TextBox();
			this.txtOperDe = new TextBox();
			this.label2 = new Label();
			this.btnVipEn = new Button();
			this.btnVipDe = new Button();
			this.btnOperEn = new Button();
			this.label3 = new Label();
			this.label4 = new Label();
			base.SuspendLayout();
			this.txtVipEn.Location = new Point(328, 52);
			this.txtVipEn.Multiline = true;
			this.txtVipEn.Name = "txtVipEn";
			this.txtVipEn.Size = new Size(256, 64);
			this.txtVipEn.TabIndex = 1;
			this.txtVipDe.Location = new Point(12, 52);
			this.txtVipDe.Multiline = true;
			this.txtVipDe.Name = "txtVipDe";
			this.txtVipDe.Size = new Size(256, 64);
			this.txtVipDe.TabIndex = 1;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 25);
			this.label1.Name = "label1";
			this.label1.Size = new Size(89, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "会员余额(密文)";
			this.txtOperEn.Location = new Point(14, 184);
			this.txtOperEn.Multiline = true;
			this.txtOperEn.Name = "txtOperEn";
			this.txtOperEn.Size = new Size(256, 64);
			this.txtOperEn.TabIndex = 1;
			this.txtOperDe.Location = new Point(328, 184);
			this.txtOperDe.Multiline = true;
			this.txtOperDe.Name = "txtOperDe";
			this.txtOperDe.ReadOnly = true;
			this.txtOperDe.Size = new Size(256, 64);
			this.txtOperDe.TabIndex = 1;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(328, 157);
			this.label2.Name = "label2";
			this.label2.Size = new Size(101, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "操作员密码(明文)";
			this.btnVipEn.Location = new Point(274, 91);
			this.btnVipEn.Name = "btnVipEn";
			this.btnVipEn.Size = new Size(48, 25);
			this.btnVipEn.TabIndex = 3;
			this.btnVipEn.Text = "←";
			this.btnVipEn.UseVisualStyleBackColor = true;
			this.btnVipEn.Click += new EventHandler(btnVipEn_Click);
			this.btnVipDe.Location = new Point(274, 60);
			this.btnVipDe.Name = "btnVipDe";
			this.btnVipDe.Size = new Size(48, 25);
			this.btnVipDe.TabIndex = 3;
			this.btnVipDe.Text = "→";
			this.btnVipDe.UseVisualStyleBackColor = true;
			this.btnVipDe.Click += new EventHandler(btnVipDe_Click);
			this.btnOperEn.Location = new Point(274, 212);
			this.btnOperEn.Name = "btnOperEn";
			this.btnOperEn.Size = new Size(48, 25);
			this.btnOperEn.TabIndex = 3;
			this.btnOperEn.Text = "→";
			this.btnOperEn.UseVisualStyleBackColor = true;
			this.btnOperEn.Click += new EventHandler(btnOperDe_Click);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(336, 25);
			this.label3.Name = "label3";
			this.label3.Size = new Size(89, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "会员余额(明文)";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(20, 157);
			this.label4.Name = "label4";
			this.label4.Size = new Size(101, 12);
			this.label4.TabIndex = 2;
			this.label4.Text = "操作员密码(密文)";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(596, 287);
			base.Controls.Add(this.btnOperEn);
			base.Controls.Add(this.btnVipDe);
			base.Controls.Add(this.btnVipEn);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.txtOperDe);
			base.Controls.Add(this.txtOperEn);
			base.Controls.Add(this.txtVipDe);
			base.Controls.Add(this.txtVipEn);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FrmStrDecrypt";
			this.Text = "字符串加解密";
			base.Load += new EventHandler(FrmStrDecrypt_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
