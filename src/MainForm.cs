/*
 * Main form that remaps hardware keys F1 to F4 through the Calib Api user-define key calls and
 * shows help text. The constructor runs ConfigureKeys(true), which for contexts 1 to 4 maps F1 to
 * VK_LWIN, F2 and F3 to the device's default codes for F1 and F2, and F4 to VK_F5. On closing, the
 * mappings are deleted and the user-define state is set false. An F5 arriving at KeyUp, which is
 * the remapped F4, is turned into the RWin+F6 chord by KeyboardEmulation.VkDone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calib.SystemLibNet;

namespace SoftkeysWM {
	#region [MainForm Code]
	/// <summary>
	/// MainForm for the application.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form {
		#region [Windows Forms Designer Code]
		#region [Windows Forms Constants]
		private const string HelpText = 
			"Press F1 to F4 to perform the desired actions.\n\nKey F1: VK_LWIN (Home screen)" +
			"\nKey F2: VK_F1 (Softkey 1)\nKey F3: VK_F2 (Softkey 2)\nKey F4: VK_RWIN + VK_F6 (OK/Close)" +
			"\n\nEnable/Disable the Software Input Panel (SIP) by pressing Fn + 0.";  

		// Hardware key codes of the function keys F1 to F4
		private const int KeyF1 = 20;
		private const int KeyF2 = 21;
		private const int KeyF3 = 22;
		private const int KeyF4 = 23;

		// Virtual key codes
		private const int VK_LWIN = 0x5B;
		/// <summary>
		/// This code is assigned to hardware F4 in ConfigureKeys, and MainForm_KeyUp catches the F5
		/// that comes back.
		/// </summary>
		private const int VK_F5 = 0x74;
		#endregion

		#region Windows Forms Variables
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuLeft;
		private System.Windows.Forms.MenuItem menuRight;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Label lblInstruction;
		#endregion

		/// <summary>
		/// Releases the unmanaged resources used and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Forms Designer Generated Code
		/// <summary>
		/// This method loads the controls and sets properties for the form.
		/// </summary>
		private void InitializeComponent() {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuLeft = new System.Windows.Forms.MenuItem();
            this.menuRight = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuLeft);
            this.mainMenu.MenuItems.Add(this.menuRight);
            // 
            // menuLeft
            // 
            this.menuLeft.Text = "Left";
            this.menuLeft.Click += new System.EventHandler(this.menuLeft_Click);
            // 
            // menuRight
            // 
            this.menuRight.Text = "Right";
            this.menuRight.Click += new System.EventHandler(this.menuRight_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 246);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(240, 22);
            // 
            // lblInstruction
            // 
            this.lblInstruction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstruction.Location = new System.Drawing.Point(0, 0);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(240, 246);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.statusBar);
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Softkeys";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Application Specific

		public MainForm() {
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();

            this.lblInstruction.Text = MainForm.HelpText;
			this.ConfigureKeys();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// ConfigureKeys(false) sets the user-define state back to true at its end, so the call
			// after it is what leaves the state off.
			this.ConfigureKeys(false);

			Api.SysSetUserDefineKeyState(false);
		}

		private void ConfigureKeys() {
			this.ConfigureKeys(true);
		}

		private void ConfigureKeys(bool init) {
			if(init) {
				// Each key code array has 16 entries. Only the first entry is set here, and the
				// rest stay zero.
				int[] vkeyHome = new int[16];
				int[] vkeyLeft = new int[16];
				int[] vkeyRight = new int[16];
				int[] vkeyClose = new int[16]; // OK

				vkeyHome[0] = VK_LWIN;

				// Reads the default codes of hardware F1 and F2, which are then assigned to F2 and
				// F3, shifting the softkeys up by one key.
				Api.SysGetDefaultKey(KeyF1, vkeyLeft);
				Api.SysGetDefaultKey(KeyF2, vkeyRight);
				vkeyClose[0] = VK_F5;

				// The same four mappings are written for each context from 1 through 4.
				for(short context = 1; context <= 4; context += 1) {
					Api.SysSetUserDefineKey(context, KeyF1, vkeyHome);
					Api.SysSetUserDefineKey(context, KeyF2, vkeyLeft);
					Api.SysSetUserDefineKey(context, KeyF3, vkeyRight);
					Api.SysSetUserDefineKey(context, KeyF4, vkeyClose);
				}
			}
			else {
				for(short context = 1; context <= 4; context += 1) {
					Api.SysDeleteUserDefineKeyEx(context, KeyF1);
					Api.SysDeleteUserDefineKeyEx(context, KeyF2);
					Api.SysDeleteUserDefineKeyEx(context, KeyF3);
					Api.SysDeleteUserDefineKeyEx(context, KeyF4);
				}
			}

			Api.SysSetUserDefineKeyState(true);
		}
		#endregion
		#region Main Menu Code
		#region Menu: Left
		private void menuLeft_Click(object sender, System.EventArgs e) {
			// Just a little indicator for the Left Menu Item
			this.statusBar.Text = "Left softkey pressed.";
		}
		#endregion
		#region Menu: Right
		private void menuRight_Click(object sender, System.EventArgs e) {
			this.statusBar.Text = "Right softkey pressed.";
		}
		#endregion
		#endregion
		#region KeyboardEvent Handling Code
		/// <summary>
		/// Only F5 is handled. KeyPreview, set in InitializeComponent, lets the form receive it
		/// before the focused control.
		/// </summary>
		private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			// OK
			switch (e.KeyCode) {
				case Keys.F5:
					KeyboardEmulation.VkDone();
					break;
			}
		}

		#endregion
	}
	#endregion
}
