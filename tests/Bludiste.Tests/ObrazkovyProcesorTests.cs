/*
 * Checks ObrazkovyProcesor on tiny synthetic bitmaps: greyscale channel weights, sharpening, and
 * the black edge points left by Canny and Sobel. Prechod builds a vertical step whose middle
 * column can differ from both sides. Hrany reports which inner columns of row 10 came out black.
 */
namespace Bludiste.Tests
{
    using System.Drawing;
    using Xunit;

    /// <summary>
    ///     Pravidla zpracování obrazu: odstíny šedi, zaostření a detekce hran.
    /// </summary>
    public class ObrazkovyProcesorTests
    {
        /// <summary>
        ///     Šedý obrázek 20×20 se svislým přechodem: sloupce vlevo, sloupec 10 a sloupce vpravo mají dané jasy.
        /// </summary>
        private static Bitmap Prechod(int vlevo, int uprostred, int vpravo)
        {
            Bitmap obraz = new Bitmap(20, 20);
            for (int x = 0; x < 20; x++)
            {
                int jas = x < 10 ? vlevo : x == 10 ? uprostred : vpravo;
                for (int y = 0; y < 20; y++)
                {
                    obraz.SetPixel(x, y, Color.FromArgb(jas, jas, jas));
                }
            }

            return obraz;
        }

        /// <summary>
        ///     Vnitřní sloupce řádku 10, kde je černá hrana.
        /// </summary>
        private static string Hrany(ObrazkovyProcesor procesor)
        {
            string hrany = string.Empty;
            for (int x = 1; x < 19; x++)
            {
                // Border columns 0 and 19 are skipped. Each black column is appended as its number
                // and a space, so "10 " means column 10 alone.
                hrany += procesor.ZpracovanyObraz.GetPixel(x, 10).ToArgb() == Color.Black.ToArgb() ? x + " " : string.Empty;
            }

            return hrany;
        }

        [Fact]
        public void NastavGrayscale_VahyKanalu()
        {
            Bitmap obraz = new Bitmap(2, 1);
            obraz.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
            obraz.SetPixel(1, 0, Color.FromArgb(0, 0, 255));
            ObrazkovyProcesor procesor = new ObrazkovyProcesor(obraz);

            procesor.NastavGrayscale();

            // Pure red at 255 becoming 76 and pure blue becoming 29 agree with the common luma
            // weights 0.299 and 0.114, whether the result is rounded or truncated.
            Assert.Equal(Color.FromArgb(76, 76, 76).ToArgb(), procesor.ZpracovanyObraz.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(29, 29, 29).ToArgb(), procesor.ZpracovanyObraz.GetPixel(1, 0).ToArgb());
        }

        [Fact]
        public void Zaostri_ZvyrazniRozdilSeSousedy()
        {
            Bitmap obraz = new Bitmap(5, 5);
            for (int x = 0; x < 5; x++)
            {
                for (int y = 0; y < 5; y++)
                {
                    obraz.SetPixel(x, y, x == 2 && y == 2 ? Color.FromArgb(100, 100, 100) : Color.FromArgb(200, 200, 200));
                }
            }

            ObrazkovyProcesor procesor = new ObrazkovyProcesor(obraz);
            procesor.Zaostri();

            Bitmap vysledek = procesor.ZpracovanyObraz;
            // The dark centre is driven down to 0 and its direct neighbour above is pushed up to
            // 255. The diagonal neighbour keeps 200, so diagonal points are expected to have no
            // effect.
            Assert.Equal(0, vysledek.GetPixel(2, 2).R);
            Assert.Equal(255, vysledek.GetPixel(2, 1).R);
            Assert.Equal(200, vysledek.GetPixel(1, 1).R);
        }

        [Fact]
        public void Canny_HranaJenNadPrahem()
        {
            ObrazkovyProcesor podPrahem = new ObrazkovyProcesor(Prechod(0, 20, 80));
            ObrazkovyProcesor nadPrahem = new ObrazkovyProcesor(Prechod(0, 20, 80));

            podPrahem.Canny(200);
            nadPrahem.Canny(400);

            // The same step gives an edge at column 10 with threshold 200 and none with 400, so a
            // higher threshold drops weaker edges.
            Assert.Equal("10 ", Hrany(podPrahem));
            Assert.Equal(string.Empty, Hrany(nadPrahem));

            // Vodorovná hrana, tmavá nahoře: záporný úhel gradientu a nulový vodorovný gradient.
            Bitmap vodorovny = Prechod(0, 20, 80);
            // Rotating 90 degrees clockwise turns column x into row x, so the middle value now
            // sits in row 10.
            vodorovny.RotateFlip(RotateFlipType.Rotate90FlipNone);
            ObrazkovyProcesor vodorovna = new ObrazkovyProcesor(vodorovny);
            vodorovna.Canny(200);
            Assert.Equal(Color.Black.ToArgb(), vodorovna.ZpracovanyObraz.GetPixel(10, 10).ToArgb());
            // The edge must be one point thick: row 10 is black and row 11 below it is white.
            Assert.Equal(Color.White.ToArgb(), vodorovna.ZpracovanyObraz.GetPixel(10, 11).ToArgb());
        }

        [Fact]
        public void Sobel_CernaJenSilnaHrana()
        {
            ObrazkovyProcesor silna = new ObrazkovyProcesor(Prechod(0, 255, 255));
            ObrazkovyProcesor slaba = new ObrazkovyProcesor(Prechod(100, 120, 120));

            silna.Sobel();
            slaba.Sobel();

            // Only columns 9 and 10 have the jump from 0 to 255 between their left and right
            // neighbours. Column 11 sees 255 on both sides.
            Assert.Equal("9 10 ", Hrany(silna));
            Assert.Equal(Color.White.ToArgb(), silna.ZpracovanyObraz.GetPixel(5, 10).ToArgb());
            // A step of only 20 leaves no black point, so weak gradients stay white.
            Assert.Equal(string.Empty, Hrany(slaba));
        }
    }
}
