/*
 * Drives the main window directly. Opening an image must show it and enable processing. A
 * confirmed ZpracujMenu must show the same edge image the test recomputes, plus a maze, and a
 * cancelled one must change nothing. Menus are shown modelessly and their buttons are clicked in
 * code. This attribute makes the tests in the assembly run one after another rather than in
 * parallel.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Bludiste.Tests
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    ///     Úlohy hlavního okna: otevření obrázku a jeho zpracování v bludiště.
    /// </summary>
    public class HlavniOknoTests
    {
        /// <summary>
        ///     Uloží obrázek s kruhem a obdélníkem do dočasného souboru.
        /// </summary>
        /// <returns>Cesta k souboru.</returns>
        private static string UlozObrazek()
        {
            // A random file name in the temp folder gives each call its own file.
            string cesta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            using (Bitmap obraz = new Bitmap(120, 100))
            using (Graphics g = Graphics.FromImage(obraz))
            {
                g.Clear(Color.White);
                // The circle's centre is at (55, 45), the point checked after opening.
                g.FillEllipse(Brushes.Black, 30, 20, 50, 50);
                g.FillRectangle(Brushes.Gray, 85, 60, 25, 30);
                obraz.Save(cesta, ImageFormat.Png);
            }

            return cesta;
        }

        /// <summary>
        ///     Prvek okna podle jména.
        /// </summary>
        private static T Prvek<T>(Control okno, string jmeno) where T : Control
        {
            // The search includes nested controls because the picture boxes sit inside a panel. A
            // name that is not found leaves the array empty and the indexing throws.
            return (T)okno.Controls.Find(jmeno, true)[0];
        }

        [Fact]
        public void OtevriObrazek_UkazeHoAPovoliZpracovani()
        {
            using (HlavniOkno okno = new HlavniOkno())
            {
                Assert.False(okno.MainMenuStrip.Items["zpracovatMenu"].Enabled);

                okno.OtevriObrazek(UlozObrazek());

                Bitmap ukazany = (Bitmap)Prvek<PictureBox>(okno, "obrazBox").Image;
                Assert.Equal(new Size(120, 100), ukazany.Size);
                Assert.Equal(Color.Black.ToArgb(), ukazany.GetPixel(55, 45).ToArgb());
                Assert.True(okno.MainMenuStrip.Items["zpracovatMenu"].Enabled);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Zpracuj_UkazeHranyABludiste(bool sobel)
        {
            string cesta = UlozObrazek();
            using (HlavniOkno okno = new HlavniOkno())
            using (ZpracujMenu menu = new ZpracujMenu(true, false, true, 200, 20))
            {
                okno.OtevriObrazek(cesta);
                // Show does not block the way ShowDialog does, so the test can change controls and
                // click the accept button itself.
                menu.Show();
                // The expected pipeline below runs only Sobel when this is true, so the test
                // relies on checking this radio button turning Canny off.
                Prvek<RadioButton>(menu, "sobelRadioB").Checked = sobel;
                menu.AcceptButton.PerformClick();
                okno.Zpracuj(menu);

                ObrazkovyProcesor procesor = new ObrazkovyProcesor(Image.FromFile(cesta));
                procesor.NastavGrayscale();
                procesor.Zaostri();
                if (sobel)
                {
                    procesor.Sobel();
                }
                else
                {
                    procesor.Canny(200);
                }

                // Passing the processed image through HerniPlocha with the same grid size gives
                // the cropped image the window should show.
                Bitmap hrany = new HerniPlocha(procesor.ZpracovanyObraz, 20).Vstup;
                Bitmap ukazane = (Bitmap)Prvek<PictureBox>(okno, "obrazBox").Image;
                int rozdilne = 0;
                for (int x = 0; x < hrany.Width; x++)
                {
                    for (int y = 0; y < hrany.Height; y++)
                    {
                        rozdilne += hrany.GetPixel(x, y) == ukazane.GetPixel(x, y) ? 0 : 1;
                    }
                }

                Assert.Equal(hrany.Size, ukazane.Size);
                Assert.Equal(0, rozdilne);
                Bitmap bludiste = (Bitmap)Prvek<PictureBox>(okno, "bludisteBox").Image;
                Assert.Equal(Color.Blue.ToArgb(), bludiste.GetPixel(10, 10).ToArgb());
                // 120 by 100 splits into 6 by 5 whole 20-point cells, so the goal cell's centre is
                // at (110, 90).
                Assert.Equal(Color.Red.ToArgb(), bludiste.GetPixel(110, 90).ToArgb());
            }
        }

        [Fact]
        public void Storno_NicNezmeni()
        {
            using (HlavniOkno okno = new HlavniOkno())
            using (ZpracujMenu menu = new ZpracujMenu(true, false, true, 200, 20))
            {
                okno.OtevriObrazek(UlozObrazek());
                Image obraz = Prvek<PictureBox>(okno, "obrazBox").Image;
                menu.Show();
                // Cancel leaves Zpracovat false, so Zpracuj returns before it touches either
                // picture box.
                menu.CancelButton.PerformClick();
                okno.Zpracuj(menu);

                Assert.False(menu.Zpracovat);
                Assert.Same(obraz, Prvek<PictureBox>(okno, "obrazBox").Image);
                // OtevriObrazek cleared the maze box, and it must stay empty.
                Assert.Null(Prvek<PictureBox>(okno, "bludisteBox").Image);
            }
        }
    }
}
