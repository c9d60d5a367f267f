namespace Bludiste
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Hlavní okno: otevře obrázek, nechá ho zpracovat a ukáže z něj vytvořené bludiště.
    /// </summary>
    public class HlavniOkno : Form
    {
        #region Fields

        /// <summary>
        /// Hlavní menu.
        /// </summary>
        private MenuStrip hlavniMenu;

        /// <summary>
        /// Položka menu pro otevření obrázku.
        /// </summary>
        private ToolStripMenuItem otevritMenu;

        /// <summary>
        /// Položka menu pro zpracování obrázku.
        /// </summary>
        private ToolStripMenuItem zpracovatMenu;

        /// <summary>
        /// Dialog pro výběr obrázku.
        /// </summary>
        private OpenFileDialog otevritDialog;

        /// <summary>
        /// Panel s obrázkem a bludištěm vedle sebe.
        /// </summary>
        private FlowLayoutPanel obrazkyPanel;

        /// <summary>
        /// Otevřený, po zpracování zpracovaný obrázek.
        /// </summary>
        private PictureBox obrazBox;

        /// <summary>
        /// Vytvořené bludiště.
        /// </summary>
        private PictureBox bludisteBox;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Konstruktor hlavního okna.
        /// </summary>
        public HlavniOkno()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private variables.

        /// <summary>
        ///     Otevřený obrázek.
        /// </summary>
        private Bitmap obrazek;

        /// <summary>
        ///     Naposledy zvolené zpracování, na začátku výchozí hodnoty menu zpracuj.
        /// </summary>
        private bool zaostri = true, sobel = false, canny = true;

        /// <summary>
        ///     Naposledy zvolený práh a velikost mřížky.
        /// </summary>
        private int prah = 200, velikostMrizky = 20;
        #endregion

        #region Methods

        /// <summary>
        /// Otevře obrázek ze souboru a ukáže ho.
        /// </summary>
        /// <param name="cesta">
        /// Cesta k souboru.
        /// </param>
        internal void OtevriObrazek(string cesta)
        {
            try
            {
                using (Image obraz = Image.FromFile(cesta))
                {
                    this.obrazek = new Bitmap(obraz);
                }
            }
            catch
            {
                MessageBox.Show("Soubor není obrázek", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.obrazBox.Image = this.obrazek;
            this.bludisteBox.Image = null;
            this.bludisteBox.Size = Size.Empty;
            this.zpracovatMenu.Enabled = true;
        }

        /// <summary>
        /// Pokud je v menu potvrzeno zpracování, zpracuje obrázek jeho hodnotami a ukáže výsledek a bludiště.
        /// </summary>
        /// <param name="menu">
        /// Zavřené menu zpracuj.
        /// </param>
        internal void Zpracuj(ZpracujMenu menu)
        {
            if (!menu.Zpracovat)
            {
                return;
            }

            this.zaostri = menu.Zaostri;
            this.sobel = menu.Sobel;
            this.canny = menu.Canny;
            this.prah = menu.Prah;
            this.velikostMrizky = menu.VelikostMrizky;
            this.Cursor = Cursors.WaitCursor;

            ObrazkovyProcesor procesor = new ObrazkovyProcesor(this.obrazek);
            procesor.NastavGrayscale();
            if (this.zaostri)
            {
                procesor.Zaostri();
            }

            if (this.canny)
            {
                procesor.Canny(this.prah);
            }
            else if (this.sobel)
            {
                procesor.Sobel();
            }

            HerniPlocha plocha = new HerniPlocha(procesor.ZpracovanyObraz, this.velikostMrizky);
            this.obrazBox.Image = plocha.Vstup;
            this.bludisteBox.Image = plocha.HPlocha;
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region Event reaction methods

        /// <summary>
        /// Nabídne výběr obrázku a otevře ho.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void otevritMenu_Click(object sender, EventArgs e)
        {
            if (this.otevritDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.OtevriObrazek(this.otevritDialog.FileName);
            }
        }

        /// <summary>
        /// Ukáže menu zpracuj s naposledy zvolenými hodnotami a po potvrzení zpracuje obrázek.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void zpracovatMenu_Click(object sender, EventArgs e)
        {
            using (ZpracujMenu menu = new ZpracujMenu(this.zaostri, this.sobel, this.canny, this.prah, this.velikostMrizky))
            {
                menu.ShowDialog(this);
                this.Zpracuj(menu);
            }
        }

        #endregion

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            this.hlavniMenu = new MenuStrip();
            this.otevritMenu = new ToolStripMenuItem();
            this.zpracovatMenu = new ToolStripMenuItem();
            this.otevritDialog = new OpenFileDialog();
            this.obrazkyPanel = new FlowLayoutPanel();
            this.obrazBox = new PictureBox();
            this.bludisteBox = new PictureBox();
            this.hlavniMenu.SuspendLayout();
            this.obrazkyPanel.SuspendLayout();
            ((ISupportInitialize)(this.obrazBox)).BeginInit();
            ((ISupportInitialize)(this.bludisteBox)).BeginInit();
            this.SuspendLayout();

            // hlavniMenu
            this.hlavniMenu.Items.AddRange(new ToolStripItem[] { this.otevritMenu, this.zpracovatMenu });
            this.hlavniMenu.Location = new Point(0, 0);
            this.hlavniMenu.Name = "hlavniMenu";
            this.hlavniMenu.Size = new Size(784, 24);
            this.hlavniMenu.TabIndex = 0;

            // otevritMenu
            this.otevritMenu.Name = "otevritMenu";
            this.otevritMenu.Text = "Otevřít…";
            this.otevritMenu.Click += new EventHandler(this.otevritMenu_Click);

            // zpracovatMenu
            this.zpracovatMenu.Enabled = false;
            this.zpracovatMenu.Name = "zpracovatMenu";
            this.zpracovatMenu.Text = "Zpracovat…";
            this.zpracovatMenu.Click += new EventHandler(this.zpracovatMenu_Click);

            // otevritDialog
            this.otevritDialog.Filter = "Obrázky (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif";
            this.otevritDialog.Title = "Otevřít obrázek";

            // obrazkyPanel
            this.obrazkyPanel.AutoScroll = true;
            this.obrazkyPanel.Controls.Add(this.obrazBox);
            this.obrazkyPanel.Controls.Add(this.bludisteBox);
            this.obrazkyPanel.Dock = DockStyle.Fill;
            this.obrazkyPanel.Location = new Point(0, 24);
            this.obrazkyPanel.Name = "obrazkyPanel";
            this.obrazkyPanel.Size = new Size(784, 537);
            this.obrazkyPanel.TabIndex = 1;

            // obrazBox
            this.obrazBox.Name = "obrazBox";
            this.obrazBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.obrazBox.TabStop = false;

            // bludisteBox
            this.bludisteBox.BackColor = Color.White;
            this.bludisteBox.Name = "bludisteBox";
            this.bludisteBox.Size = new Size(0, 0);
            this.bludisteBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.bludisteBox.TabStop = false;

            // HlavniOkno
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 561);
            this.Controls.Add(this.obrazkyPanel);
            this.Controls.Add(this.hlavniMenu);
            this.MainMenuStrip = this.hlavniMenu;
            this.Name = "HlavniOkno";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Bludiště";
            this.hlavniMenu.ResumeLayout(false);
            this.hlavniMenu.PerformLayout();
            this.obrazkyPanel.ResumeLayout(false);
            this.obrazkyPanel.PerformLayout();
            ((ISupportInitialize)(this.obrazBox)).EndInit();
            ((ISupportInitialize)(this.bludisteBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
