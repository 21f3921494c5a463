using System.Drawing;
using System.Windows.Forms;
namespace albeLix.Tools.EVipManager
{
    partial class FrmReCardPwd
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this . btnClearCard = new Button ( ) ; this . lblCardNo = new Label ( ) ; this . btnReadCardId = new Button ( ) ; this . txtCardNo = new TextBox ( ) ; this . txtCardPwd = new TextBox ( ) ; this . label1 = new Label ( ) ; this . SuspendLayout ( ) ; this . btnClearCard . Location = new System . Drawing . Point ( 282 , 86 ) ; this . btnClearCard . Name = "btnClearCard" ; this . btnClearCard . Size = new System . Drawing . Size ( 75 , 23 ) ; this . btnClearCard . TabIndex = 0 ; this . btnClearCard . Text = "清空密码" ; this . btnClearCard . UseVisualStyleBackColor = true ; this . btnClearCard . Click += new System . EventHandler ( this . btnClearCard_Click ) ; this . lblCardNo . AutoSize = true ; this . lblCardNo . Location = new System . Drawing . Point ( 41 , 48 ) ; this . lblCardNo . Name = "lblCardNo" ; this . lblCardNo . Size = new System . Drawing . Size ( 41 , 12 ) ; this . lblCardNo . TabIndex = 1 ; this . lblCardNo . Text = "卡号：" ; this . btnReadCardId . Location = new System . Drawing . Point ( 282 , 37 ) ; this . btnReadCardId . Name = "btnReadCardId" ; this . btnReadCardId . Size = new System . Drawing . Size ( 75 , 23 ) ; this . btnReadCardId . TabIndex = 3 ; this . btnReadCardId . Text = "读IC卡" ; this . btnReadCardId . UseVisualStyleBackColor = true ; this . btnReadCardId . Click += new System . EventHandler ( this . btnReadCardId_Click ) ; this . txtCardNo . ImeMode = System . Windows . Forms . ImeMode . Disable ; this . txtCardNo . Location = new System . Drawing . Point ( 88 , 39 ) ; this . txtCardNo . Name = "txtCardNo" ; this . txtCardNo . Size = new System . Drawing . Size ( 150 , 21 ) ; this . txtCardNo . TabIndex = 4 ; this . txtCardNo . KeyPress += new System . Windows . Forms . KeyPressEventHandler ( this . txtCardNo_KeyPress ) ; this . txtCardPwd . ImeMode = System . Windows . Forms . ImeMode . Disable ; this . txtCardPwd . Location = new System . Drawing . Point ( 88 , 87 ) ; this . txtCardPwd . MaxLength = 6 ; this . txtCardPwd . Name = "txtCardPwd" ; this . txtCardPwd . PasswordChar = '*' ; this . txtCardPwd . Size = new System . Drawing . Size ( 150 , 21 ) ; this . txtCardPwd . TabIndex = 6 ; this . label1 . AutoSize = true ; this . label1 . Location = new System . Drawing . Point ( 29 , 90 ) ; this . label1 . Name = "label1" ; this . label1 . Size = new System . Drawing . Size ( 53 , 12 ) ; this . label1 . TabIndex = 14 ; this . label1 . Text = "卡密码：" ; this . AutoScaleDimensions = new System . Drawing . SizeF ( 6F , 12F ) ; this . AutoScaleMode = System . Windows . Forms . AutoScaleMode . Font ; this . BackColor = System . Drawing . Color . FromArgb ( 191 , 219 , 255 ) ; this . ClientSize = new System . Drawing . Size ( 418 , 170 ) ; this . Controls . Add ( this . label1 ) ; this . Controls . Add ( this . txtCardPwd ) ; this . Controls . Add ( this . txtCardNo ) ; this . Controls . Add ( this . btnReadCardId ) ; this . Controls . Add ( this . lblCardNo ) ; this . Controls . Add ( this . btnClearCard ) ; this . Name = "FrmReCardPwd" ; this . Text = "IC卡密码管理" ; this . Load += new System . EventHandler ( this . FrmReCardPwd_Load ) ; this . ResumeLayout ( false ) ; this . PerformLayout ( ) ;
        }

        #endregion

        private System.Windows.Forms.Button btnClearCard;

        private System.Windows.Forms.Label lblCardNo;
        private Button btnReadCardId;
        private TextBox txtCardNo;
        private TextBox txtCardPwd;
        private Label label1;
    }
}
