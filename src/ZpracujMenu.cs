/*
 * Lets the user edit the image-processing settings: sharpening, Sobel or Canny edge detection, the
 * Canny threshold and the grid cell size. The constructor copies the caller's current values into
 * private fields and then into the controls. The OK handler reads the controls back into those
 * fields, clamps the two numbers and sets the confirmation flag only when both parse. The caller
 * reads Zpracovat and the getters after the form closes; the getters return the fields, not the
 * live controls.
 */
namespace Bludiste
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Menu pro definici parametru zpracovani.
    /// </summary>
    public class ZpracujMenu : Form
    {
        #region Fields

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The cb zaostrit.
        /// </summary>
        private CheckBox checkZaostrit;

        /// <summary>
        /// The gb detekce.
        /// </summary>
        private GroupBox hranyGroup;

        /// <summary>
        /// The rb sobel.
        /// </summary>
        private RadioButton sobelRadioB;

        /// <summary>
        /// The rb canny.
        /// </summary>
        private RadioButton cannyRadioB;

        /// <summary>
        /// The zadej prah.
        /// </summary>
        private TextBox prahText;

        /// <summary>
        /// The gb mrizka.
        /// </summary>
        private GroupBox mrizkaGroup;

        /// <summary>
        /// The tb mrizka.
        /// </summary>
        private TextBox mrizkaText;

        /// <summary>
        /// The ok tlačítko.
        /// </summary>
        private Button okButton;

        /// <summary>
        /// The storno.
        /// </summary>
        private Button stornoB;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Konstruktor menu.
        /// </summary>
        public ZpracujMenu(bool zaostri, bool sobel, bool canny, int prah, int velikostMrizky)
        {
            this.zaostri = zaostri;
            this.sobel = sobel;
            this.canny = canny;
            this.prah = prah;
            this.velikost = velikostMrizky;
            // The controls only exist after this call, so the assignments below must come after
            // it. They replace the designer defaults of a checked sharpen box, Canny, "200" and
            // "20".
            this.InitializeComponent();
            this.checkZaostrit.Checked = this.zaostri;
            this.sobelRadioB.Checked = this.sobel;
            // The CheckedChanged handler is already attached, so if these assignments change
            // Canny's state, prahText ends up disabled whenever Canny is unchecked.
            this.cannyRadioB.Checked = this.canny;
            this.prahText.Text = this.prah.ToString();
            this.mrizkaText.Text = this.velikost.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Pokud je potvrzeno zpracování.
        /// </summary>
        public bool Zpracovat
        {
            get
            {
                // Stays false unless OK succeeded on both fields; Storno sets it back to false.
                return this.potvrzeno;
            }
        }

        /// <summary>
        ///     Getter zaostreni
        /// </summary>
        public bool Zaostri
        {
            get
            {
                return this.zaostri;
            }
        }

        /// <summary>
        ///     Getter sobel
        /// </summary>
        public bool Sobel
        {
            get
            {
                return this.sobel;
            }
        }

        /// <summary>
        ///     Getter canny
        /// </summary>
        public bool Canny
        {
            get
            {
                return this.canny;
            }
        }

        /// <summary>
        ///     Getter prah
        /// </summary>
        public int Prah
        {
            get
            {
                return this.prah;
            }
        }

        /// <summary>
        ///     Getter velikost mřížky.
        /// </summary>
        public int VelikostMrizky
        {
            get
            {
                return this.velikost;
            }
        }

        #endregion

        #region Private variables.

        /// <summary>
        ///     Proměnné a vlastnosti potřebné pro zpracování obrazu.
        /// </summary>
        private bool zaostri, sobel, canny, potvrzeno;

        /// <summary>
        /// The prah.
        /// </summary>
        private int prah, velikost;
        #endregion

        #region Event reaction methods

        /// <summary>
        /// Kontroluje int z prah a mrizka .text
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void okButton_Click(object sender, EventArgs e)
        {
            bool chybnyVstup = false;
           
            // The check boxes are copied before parsing, so they are updated even when a number is
            // rejected and the form stays open.
            zaostri = checkZaostrit.Checked;
            sobel = sobelRadioB.Checked;
            canny = cannyRadioB.Checked;

            try
            {
                // int.Parse throws before the assignment, so on bad text prah keeps its earlier
                // value and only the text box is reset.
                prah = int.Parse(prahText.Text);
                // Clamps to 1..400: for example 500 becomes 400, and 0 or -3 becomes 1.
                if (prah > 400)
                {
                    prah = 400;
                }
                else if (prah <= 0)
                {
                    prah = 1;
                }
            }
            catch
            {
                MessageBox.Show("Práh musí být celé číslo", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                prahText.Text = "200";
                chybnyVstup = true;
            }

            try
            {
                velikost = int.Parse(mrizkaText.Text);
                // Clamps to 4..100: for example 2 becomes 4, 150 becomes 100, and 100 stays 100.
                if (velikost < 4)
                {
                    velikost = 4;
                }

                if (velikost >= 100)
                {
                    velikost = 100;
                }
                

            }
            catch
            {
                // Failures of each field are reported separately, so a bad threshold and a bad
                // size show two messages. A valid size is still stored when the threshold failed.
                MessageBox.Show("Velikost musí být celé číslo", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                mrizkaText.Text = "20";
                chybnyVstup = true;
            }

            // The form closes only if both fields parsed. Otherwise it stays open with the reset
            // texts so the user can retry.
            if (!chybnyVstup)
            {
                this.potvrzeno = true;
                this.Close();
            }
        }

        /// <summary>
        ///     Zmena mezi
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void cannyRadioB_CheckedChanged(object sender, EventArgs e)
        {
            // The threshold box is editable only while Canny is chosen; the value in it is still
            // parsed and clamped on OK either way.
            if (cannyRadioB.Checked)
            {
                prahText.Enabled = true;
            }
            else
            {
                prahText.Enabled = false;
            }
        }

        private void stornoB_Click(object sender, EventArgs e)
        {
            // Only clears the flag. Closing comes from the button's DialogResult of Cancel, which
            // also makes it the form's CancelButton for the Esc key.
            potvrzeno = false;
        }
        #endregion

        #region Dytor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose and only if it was created;
            // the base class then releases the form and its controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ZpracujMenu));
            this.checkZaostrit = new CheckBox();
            this.hranyGroup = new GroupBox();
            this.prahText = new TextBox();
            this.sobelRadioB = new RadioButton();
            this.cannyRadioB = new RadioButton();
            this.mrizkaGroup = new GroupBox();
            this.mrizkaText = new TextBox();
            this.okButton = new Button();
            this.stornoB = new Button();
            this.hranyGroup.SuspendLayout();
            this.mrizkaGroup.SuspendLayout();
            this.SuspendLayout();

            // checkZaostrit
            this.checkZaostrit.AutoSize = true;
            this.checkZaostrit.Checked = true;
            this.checkZaostrit.CheckState = CheckState.Checked;
            this.checkZaostrit.Location = new Point(12, 12);
            this.checkZaostrit.Name = "checkZaostrit";
            this.checkZaostrit.Size = new Size(91, 17);
            this.checkZaostrit.TabIndex = 0;
            this.checkZaostrit.Text = "Zaostřit obraz";
            this.checkZaostrit.UseVisualStyleBackColor = true;

            // hranyGroup
            this.hranyGroup.Controls.Add(this.prahText);
            this.hranyGroup.Controls.Add(this.sobelRadioB);
            this.hranyGroup.Controls.Add(this.cannyRadioB);
            this.hranyGroup.Location = new Point(12, 35);
            this.hranyGroup.Name = "hranyGroup";
            this.hranyGroup.Size = new Size(180, 69);
            this.hranyGroup.TabIndex = 1;
            this.hranyGroup.TabStop = false;
            this.hranyGroup.Text = "Detekce hran";

            // prahText
            this.prahText.Location = new Point(118, 19);
            this.prahText.Name = "prahText";
            this.prahText.Size = new Size(54, 20);
            this.prahText.TabIndex = 2;
            this.prahText.Text = "200";

            // sobelRadioB
            this.sobelRadioB.AutoSize = true;
            this.sobelRadioB.Location = new Point(6, 42);
            this.sobelRadioB.Name = "sobelRadioB";
            this.sobelRadioB.Size = new Size(106, 17);
            this.sobelRadioB.TabIndex = 3;
            this.sobelRadioB.Text = "Sobelův detektor";
            this.sobelRadioB.UseVisualStyleBackColor = true;

            // cannyRadioB
            this.cannyRadioB.AutoSize = true;
            this.cannyRadioB.Checked = true;
            this.cannyRadioB.Location = new Point(6, 19);
            this.cannyRadioB.Name = "cannyRadioB";
            this.cannyRadioB.Size = new Size(109, 17);
            this.cannyRadioB.TabIndex = 1;
            this.cannyRadioB.TabStop = true;
            this.cannyRadioB.Text = "Cannyho detektor";
            this.cannyRadioB.UseVisualStyleBackColor = true;
            this.cannyRadioB.CheckedChanged += new EventHandler(this.cannyRadioB_CheckedChanged);

            // mrizkaGroup
            this.mrizkaGroup.Controls.Add(this.mrizkaText);
            this.mrizkaGroup.Location = new Point(46, 105);
            this.mrizkaGroup.Name = "mrizkaGroup";
            this.mrizkaGroup.Size = new Size(116, 47);
            this.mrizkaGroup.TabIndex = 2;
            this.mrizkaGroup.TabStop = false;
            this.mrizkaGroup.Text = "Velikost buňky";

            // mrizkaText
            this.mrizkaText.Location = new Point(8, 19);
            this.mrizkaText.Name = "mrizkaText";
            this.mrizkaText.Size = new Size(100, 20);
            this.mrizkaText.TabIndex = 4;
            this.mrizkaText.Text = "20";

            // okButton
            this.okButton.Location = new Point(18, 158);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Zpracovat";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);

            // stornoB
            this.stornoB.DialogResult = DialogResult.Cancel;
            this.stornoB.Location = new Point(117, 158);
            this.stornoB.Name = "stornoB";
            this.stornoB.Size = new Size(75, 23);
            this.stornoB.TabIndex = 4;
            this.stornoB.Text = "Storno";
            this.stornoB.UseVisualStyleBackColor = true;
            this.stornoB.Click += new EventHandler(this.stornoB_Click);

            // ZpracujMenu
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.stornoB;
            this.ClientSize = new Size(197, 193);
            this.Controls.Add(this.stornoB);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.mrizkaGroup);
            this.Controls.Add(this.hranyGroup);
            this.Controls.Add(this.checkZaostrit);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZpracujMenu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Menu zpracuj";
            this.TopMost = true;
            this.hranyGroup.ResumeLayout(false);
            this.hranyGroup.PerformLayout();
            this.mrizkaGroup.ResumeLayout(false);
            this.mrizkaGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
