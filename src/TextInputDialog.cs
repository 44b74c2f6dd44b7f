namespace App {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using O = System.Object;
    using F = System.Windows.Forms.Form;

    public sealed class TextInputDialog : F {
        public string LeftColumn;
        public string RightColumn;

        private System.ComponentModel.IContainer components;
        Label lbl;
        TextBox PDT;
        Button PBOK;
        Button PBCANCEL;

        public TextInputDialog() {
            InitializeComponent(); }

        void btnok_Click(O sender, EventArgs e) {

            var r = "";
            var e2 = "";
            string line;

            var sr = new System.IO.StringReader(PDT.Text);

            while ((line = sr.ReadLine()) != null) {

                line = line.Trim();

                // Splits at every colon and drops empty pieces. Only the first two pieces are
                // used, so "a:b:c" yields "a" and "b".
                var cs = line.Split(@":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (cs.Length > 1) {
                    // Lines with fewer than two pieces add nothing. Each kept part ends with ": ",
                    // so "x: y" gives "x: " and "y: ".
                    r = string.Concat(r, cs[0].Trim(), ": ");
                    e2 = string.Concat(e2, cs[1].Trim(), ": ");
                }
            }

            LeftColumn = r;
            RightColumn = e2;

            DialogResult = DialogResult.OK;
            Close(); }

        /// <summary>
        /// Both result fields are left unset.
        /// </summary>
        void btncancel_Click(O sender, EventArgs e) {
            Close(); }

        protected override void Dispose(bool disposing) {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing); }

        private void InitializeComponent() {
            lbl = new Label();
            PDT = new TextBox();
            PBOK = new Button();
            PBCANCEL = new Button();

            SuspendLayout();

            lbl.AutoSize = true;
            lbl.Location = new Point(14, 14);
            lbl.Size = new Size(59, 14);
            lbl.Text = "Package:";

            PDT.BorderStyle = BorderStyle.FixedSingle;
            PDT.Location = new Point(14, 32);
            PDT.Multiline = true;
            PDT.ScrollBars = ScrollBars.Vertical;
            PDT.Size = new Size(466, 159);

            PBOK.FlatStyle = FlatStyle.Flat;
            PBOK.Location = new Point(324, 197);
            PBOK.Size = new Size(76, 23);
            PBOK.Text = "OK";
            PBOK.Click += (a, b) => btnok_Click(a, b);

            PBCANCEL.FlatStyle = FlatStyle.Flat;
            PBCANCEL.Location = new Point(404, 197);
            PBCANCEL.Size = new Size(76, 23);
            PBCANCEL.Text = "Cancel";
            PBCANCEL.Click += (a, b) => btncancel_Click(a, b);

            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(494, 233);

            Controls.Add(PBCANCEL);
            Controls.Add(PBOK);
            Controls.Add(PDT);
            Controls.Add(lbl);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Select P Data";
            ResumeLayout(false);
            PerformLayout(); } } }
