using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;

namespace App
{
    public sealed class InputDialog : Form
    {
        private IContainer components;
        private Label promptLabel;
        private TextBox inputTextBox;
        private Button okButton;
        private string dialogTitle;
        private string promptText;

        /// <summary>
        /// Keeps the default until OK or Enter copies the text box in; closing any other way leaves
        /// the default.
        /// </summary>
        public string InputValue;

        public InputDialog(string title, string prompt, string defaultValue)
        {
            InitializeComponent();
            dialogTitle = title;
            promptText = prompt;
            InputValue = defaultValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            promptLabel = new Label();
            inputTextBox = new TextBox();
            okButton = new Button();
            this.SuspendLayout();
            promptLabel.AutoSize = true;
            promptLabel.Location = new Point(51, 25);
            promptLabel.Name = "promptLabel";
            promptLabel.Size = new Size(61, 13);
            promptLabel.TabIndex = 0;
            promptLabel.Text = "La podras";
            inputTextBox.BorderStyle = BorderStyle.Fixed3D;
            inputTextBox.Location = new Point(54, 63);
            inputTextBox.Name = "inputTextBox";
            inputTextBox.Size = new Size(217, 21);
            inputTextBox.TabIndex = 1;
            inputTextBox.KeyPress += new KeyPressEventHandler(this.InputTextBox_KeyPress);
            okButton.BackColor = SystemColors.Control;
            okButton.FlatStyle = FlatStyle.Flat;
            okButton.Location = new Point(124, 125);
            okButton.Name = "okButton";
            okButton.Size = new Size(83, 30);
            okButton.TabIndex = 2;
            okButton.Text = "Listo";
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += new EventHandler(this.OkButton_Click);
            this.AutoScaleDimensions = new SizeF(5F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 166);
            this.Controls.Add(okButton);
            this.Controls.Add(inputTextBox);
            this.Controls.Add(promptLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "InputDialog";
            this.ShowIcon = true;
            this.ShowInTaskbar = true;
            this.Text = "InputDialog";
            this.Load += new EventHandler(this.InputDialog_Load);
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            InputValue = inputTextBox.Text;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Runs on first show, replacing the designer placeholders with the constructor's title,
        /// prompt and default.
        /// </summary>
        private void InputDialog_Load(object sender, EventArgs e)
        {
            this.Text = dialogTitle;
            promptLabel.Text = promptText;
            inputTextBox.Text = InputValue;
        }

        private void InputTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is carriage return, so Enter confirms like the button.
            if (e.KeyChar == 13)
            {
                OkButton_Click(this, EventArgs.Empty);
            }
        }
    }
}
