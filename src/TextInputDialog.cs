/*
 * A dialog that takes multiline text and, on OK, splits each "key: value" line into two strings,
 * LeftColumn and RightColumn, with every entry ending in ": ". Read these fields only after
 * DialogResult is OK, because Cancel leaves them unassigned.
 */
namespace App {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class TextInputDialog : Form {
        public string LeftColumn;
        public string RightColumn;

        private System.ComponentModel.IContainer components;
        Label lbl;
        TextBox dataTextBox;
        Button PBOK;
        Button PBCANCEL;

        public TextInputDialog() {
            InitializeComponent(); }

        void btnok_Click(object sender, EventArgs e) {

            var left = "";
            var right = "";
            string line;

            var sr = new System.IO.StringReader(dataTextBox.Text);

            while ((line = sr.ReadLine()) != null) {

                line = line.Trim();

                // Empty pieces are dropped, so "a::b" still yields a and b, and any text after the
                // second piece is ignored. For example, " x : y " appends "x: " to left and "y: "
                // to right.
                var parts = line.Split(@":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Lines without text on both sides of a colon add nothing.
                if (parts.Length > 1) {
                    left = string.Concat(left, parts[0].Trim(), ": ");
                    right = string.Concat(right, parts[1].Trim(), ": ");
                }
            }

            LeftColumn = left;
            RightColumn = right;

            DialogResult = DialogResult.OK;
            Close(); }

        /// <summary>
        /// Closes without setting DialogResult or either column field.
        /// </summary>
        void btncancel_Click(object sender, EventArgs e) {
            Close(); }

        protected override void Dispose(bool disposing) {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing); }

        private void InitializeComponent() {
            lbl = new Label();
            dataTextBox = new TextBox();
            PBOK = new Button();
            PBCANCEL = new Button();

            SuspendLayout();

            lbl.AutoSize = true;
            lbl.Location = new Point(14, 14);
            lbl.Size = new Size(59, 14);
            lbl.Text = "Package:";

            dataTextBox.BorderStyle = BorderStyle.FixedSingle;
            dataTextBox.Location = new Point(14, 32);
            dataTextBox.Multiline = true;
            dataTextBox.ScrollBars = ScrollBars.Vertical;
            dataTextBox.Size = new Size(466, 159);

            PBOK.FlatStyle = FlatStyle.Flat;
            PBOK.Location = new Point(324, 197);
            PBOK.Size = new Size(76, 23);
            PBOK.Text = "OK";
            PBOK.Click += btnok_Click;

            PBCANCEL.FlatStyle = FlatStyle.Flat;
            PBCANCEL.Location = new Point(404, 197);
            PBCANCEL.Size = new Size(76, 23);
            PBCANCEL.Text = "Cancel";
            PBCANCEL.Click += btncancel_Click;

            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(494, 233);

            Controls.Add(PBCANCEL);
            Controls.Add(PBOK);
            Controls.Add(dataTextBox);
            Controls.Add(lbl);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Select P Data";
            ResumeLayout(false);
            PerformLayout(); } } }
