/*
 * Login panel hosted in a WELSAVODialog. It offers the last user and any saved password,
 * authenticates through the web service, and records the outcome in the global user cache and
 * login name. Three flags tie the handlers together: loggedIn marks success, exit marks leaving
 * without it, and passwordFilledIn marks a password that came from the cache rather than from
 * typing. On success the parent is disposed and Exit stays false; pressing Exit or closing the
 * window first sets Exit for the caller to read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Controller;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls.Dialog
{
    public class WELSAVOLogin : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.CheckBox savePasswordCheckBox;
        private System.Windows.Forms.Button forgetButton;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.Button exitButton;

        private System.ComponentModel.IContainer components = null;
        private bool exit = false;
        /// <summary>
        /// Becomes true only after a successful authentication and is never reset.
        /// </summary>
        private bool loggedIn = false;
        /// <summary>
        /// Lets a name change clear only a password that the cache filled in, never one the user
        /// typed.
        /// </summary>
        private bool passwordFilledIn = false;

        public WELSAVOLogin()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.savePasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.forgetButton = new System.Windows.Forms.Button();
            this.loginButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = FenneDor.Properties.Resources.welsavo_logo;
            this.logoPictureBox.Location = new System.Drawing.Point(3, 3);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(275, 50);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 0;
            this.logoPictureBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "User Name";
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Location = new System.Drawing.Point(79, 22);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(179, 20);
            this.userNameTextBox.TabIndex = 1;
            this.userNameTextBox.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(79, 48);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(179, 20);
            this.passwordTextBox.TabIndex = 3;
            // 
            // savePasswordCheckBox
            // 
            this.savePasswordCheckBox.AutoSize = true;
            this.savePasswordCheckBox.Location = new System.Drawing.Point(79, 76);
            this.savePasswordCheckBox.Name = "savePasswordCheckBox";
            this.savePasswordCheckBox.Size = new System.Drawing.Size(100, 17);
            this.savePasswordCheckBox.TabIndex = 4;
            this.savePasswordCheckBox.Text = "Save password";
            this.savePasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // forgetButton
            // 
            this.forgetButton.Location = new System.Drawing.Point(193, 72);
            this.forgetButton.Name = "forgetButton";
            this.forgetButton.Size = new System.Drawing.Size(65, 23);
            this.forgetButton.TabIndex = 5;
            this.forgetButton.Text = "Forget";
            this.forgetButton.UseVisualStyleBackColor = true;
            this.forgetButton.Enabled = false;
            this.forgetButton.Click += new System.EventHandler(this.forgetButton_Click);
            // 
            // loginButton
            // 
            this.loginButton.Location = new System.Drawing.Point(102, 110);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(75, 23);
            this.loginButton.TabIndex = 6;
            this.loginButton.Text = "Login";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Location = new System.Drawing.Point(183, 110);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 23);
            this.exitButton.TabIndex = 7;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.userNameTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.passwordTextBox);
            this.groupBox1.Controls.Add(this.savePasswordCheckBox);
            this.groupBox1.Controls.Add(this.forgetButton);
            this.groupBox1.Controls.Add(this.loginButton);
            this.groupBox1.Controls.Add(this.exitButton);
            this.groupBox1.Location = new System.Drawing.Point(3, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(275, 149);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // WELSAVOLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "WELSAVOLogin";
            this.Size = new System.Drawing.Size(290, 211);
            this.Load += new System.EventHandler(this.WELSAVOLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True when the user left with Exit or closed the window without logging in.
        /// </summary>
        public bool Exit
        {
            get {return (exit);}
        }

        /// <summary>
        /// Closing the parent dialog before a successful login sets Exit, the same as Exit.
        /// </summary>
        private void WELSAVOLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!loggedIn)
            {
                exit = true;
            }
        }

        /// <summary>
        /// The parent must be a WELSAVODialog. Enter and Esc map to Login and Exit. The last user
        /// who logged in is offered, with the password if it was saved.
        /// </summary>
        private void WELSAVOLogin_Load(object sender, EventArgs e)
        {
            ((WELSAVODialog)this.Parent).FormClosing += new FormClosingEventHandler(WELSAVOLogin_FormClosing);
            ((WELSAVODialog)this.Parent).AcceptButton = loginButton;
            ((WELSAVODialog)this.Parent).CancelButton = exitButton;

            // Setting the text raises TextChanged, so a saved password for this user is filled in
            // before the focus is chosen.
            userNameTextBox.Text = WELSAVOGlobals.userDataCache.GetLastLogin();
            if (userNameTextBox.Text != "")
            {
                passwordTextBox.Select();
            }
            else
            {
                userNameTextBox.Select();
            }
        }

        /// <summary>
        /// A user name with a saved password fills the password in and ticks the save box; a
        /// password filled in that way is taken out again when the name changes.
        /// </summary>
        private void userNameTextBox_TextChanged(object sender, EventArgs e)
        {
            string savedPassword = WELSAVOGlobals.userDataCache.GetSavedPassword(userNameTextBox.Text);
            // The code treats an empty string from the cache as meaning there is no saved password
            // for this name.
            if (savedPassword != "")
            {
                passwordTextBox.Text = savedPassword;
                savePasswordCheckBox.Checked = true;
                passwordFilledIn = true;
            }
            else if (passwordFilledIn)
            {
                passwordTextBox.Text = "";
                savePasswordCheckBox.Checked = false;
                passwordFilledIn = false;
            }
            forgetButton.Enabled = (savedPassword != "");
        }

        /// <summary>
        /// Drops the saved password of the user name shown.
        /// </summary>
        private void forgetButton_Click(object sender, EventArgs e)
        {
            // The cache entry for this name is dropped and the password box emptied, so a later
            // login saves a password again only if the box is ticked.
            WELSAVOGlobals.userDataCache.UnsavePassword(userNameTextBox.Text);
            passwordTextBox.Text = "";
            savePasswordCheckBox.Checked = false;
            passwordFilledIn = false;
            forgetButton.Enabled = false;
            passwordTextBox.Select();
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            string user = userNameTextBox.Text;
            string password = passwordTextBox.Text;

            // The wait cursor and the disabled Login button stay on until the call returns; the
            // finally block restores them only on failure.
            this.Cursor = Cursors.WaitCursor;
            loginButton.Enabled = false;
            try
            {
                // The web service goes through the proxy from the connection settings, if any.
                WELSAVOGlobals.ApplyProxySettings();

                if (WELSAVOWebServiceDataOperations.Authenticate(WELSAVOGlobals.session.ClientID, user, password))
                {
                    WELSAVOGlobals.userDataCache.SetLastLogin(user);
                    // The tick box decides on each successful login for this user: ticked saves
                    // the password just used, and unticked drops any earlier saved one.
                    if (savePasswordCheckBox.Checked)
                    {
                        WELSAVOGlobals.userDataCache.SavePassword(user, password);
                    }
                    else
                    {
                        WELSAVOGlobals.userDataCache.UnsavePassword(user);
                    }

                    // The user settings folder is named after the login.
                    WELSAVOGlobals.userLoginName = user;

                    // The subscribed features decide what the package manager unlocks; without
                    // them the session goes on with everything locked.
                    try
                    {
                        WELSAVOWebServiceDataOperations.GetWELSAVOPackageFeatureIDs();
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }

                    // Set before the dispose, so the finally block skips restoring controls of a
                    // disposed panel and the closing handler, if it runs, leaves Exit false.
                    loggedIn = true;
                    this.Parent.Dispose();
                    return;
                }

                // A rejected login shows the reason held by LoginFailedReason and keeps the dialog
                // open with the password selected for retyping.
                MessageBox.Show(WELSAVOWebServiceDataOperations.LoginFailedReason, "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                passwordTextBox.SelectAll();
                passwordTextBox.Select();
            }
            catch (Exception ex)
            {
                // Any exception escaping the block is logged and reported as a connection problem,
                // and the dialog stays open for another try.
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show("Unable to reach the WELSAVO server. Please check your connection.\r\n\r\n" + ex.Message, "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (!loggedIn)
                {
                    this.Cursor = Cursors.Default;
                    loginButton.Enabled = true;
                }
            }
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            // Set before disposing, so the caller sees Exit as true whether or not the closing
            // handler runs.
            exit = true;
            this.Parent.Dispose();
        }
    }
}
