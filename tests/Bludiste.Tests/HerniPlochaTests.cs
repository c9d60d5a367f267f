/*
 * Checks the board HerniPlocha builds from an image. The image is cut to whole grid cells, start
 * and goal are coloured in opposite corners, and black maze walls and corners appear only on cells
 * the image leaves free. Each test builds a white bitmap, optionally with a black square, and
 * reads pixels of Vstup and HPlocha.
 */
namespace Bludiste.Tests
{
    using System.Collections.Generic;
    using System.Drawing;
    using Xunit;

    /// <summary>
    ///     Pravidla herní plochy: mřížka přes obrázek, start, cíl a bludiště volnými buňkami.
    /// </summary>
    public class HerniPlochaTests
    {
        /// <summary>
        ///     Bílý obrázek, případně s černým čtvercem.
        /// </summary>
        private static Bitmap Obraz(int sirka, int vyska, Rectangle cerny)
        {
            Bitmap obraz = new Bitmap(sirka, vyska);
            using (Graphics g = Graphics.FromImage(obraz))
            {
                g.Clear(Color.White);
                // Rectangle.Empty has zero size, so nothing is painted and the image stays plain
                // white.
                g.FillRectangle(Brushes.Black, cerny);
            }

            return obraz;
        }

        /// <summary>
        ///     Počet bodů dané barvy.
        /// </summary>
        private static int Pocet(Bitmap obraz, Color barva)
        {
            int pocet = 0;
            for (int x = 0; x < obraz.Width; x++)
            {
                for (int y = 0; y < obraz.Height; y++)
                {
                    // Colours are compared as ARGB numbers because GetPixel returns unnamed
                    // colours, and those do not equal named ones such as Color.Blue under ==.
                    pocet += obraz.GetPixel(x, y).ToArgb() == barva.ToArgb() ? 1 : 0;
                }
            }

            return pocet;
        }

        [Fact]
        public void Obraz_OriznutNaCeleBunky()
        {
            // A 105 by 87 image holds 5 by 4 whole 20-point cells, so both images should be 100 by
            // 80 and the leftover 5 and 7 points are dropped.
            HerniPlocha plocha = new HerniPlocha(Obraz(105, 87, Rectangle.Empty), 20);

            Assert.Equal(new Size(100, 80), plocha.Vstup.Size);
            Assert.Equal(new Size(100, 80), plocha.HPlocha.Size);
        }

        [Fact]
        public void Start_VlevoNahore_Cil_VpravoDole()
        {
            Bitmap bludiste = new HerniPlocha(Obraz(100, 80, Rectangle.Empty), 20).HPlocha;

            // (10, 10) and (90, 70) are the centres of the top-left and bottom-right cells of the
            // 5 by 4 grid.
            Assert.Equal(Color.Blue.ToArgb(), bludiste.GetPixel(10, 10).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bludiste.GetPixel(90, 70).ToArgb());
            // Each colour covers exactly 19 by 19 points, one fewer than the cell size in each
            // direction.
            Assert.Equal(19 * 19, Pocet(bludiste, Color.Blue));
            Assert.Equal(19 * 19, Pocet(bludiste, Color.Red));
        }

        [Fact]
        public void VolneBunky_DosazitelneZeStartu_ZakryteVynechany()
        {
            // The square spans points 80 to 119 each way, so it covers exactly the 2 by 2 cells
            // whose corners lie at 80 and 100.
            Bitmap bludiste = new HerniPlocha(Obraz(200, 200, new Rectangle(80, 80, 40, 40)), 20).HPlocha;

            // Zakryté buňky nemají rohy ani stěny bludiště, volné ano.
            Assert.NotEqual(Color.Black.ToArgb(), bludiste.GetPixel(80, 80).ToArgb());
            // (100, 100) is the corner shared by all four covered cells.
            Assert.NotEqual(Color.Black.ToArgb(), bludiste.GetPixel(100, 100).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bludiste.GetPixel(60, 60).ToArgb());

            // Ze startu se mimo stěny dojde do středu každé volné buňky.
            bool[,] navstiveno = new bool[200, 200];
            Queue<Point> fronta = new Queue<Point>();
            fronta.Enqueue(new Point(10, 10));
            while (fronta.Count > 0)
            {
                Point bod = fronta.Dequeue();
                // The fill stops at points that are out of range, already visited or black, so it
                // spreads only through non-black points connected to the start centre.
                if (bod.X < 0 || bod.Y < 0 || bod.X >= 200 || bod.Y >= 200 || navstiveno[bod.X, bod.Y]
                    || bludiste.GetPixel(bod.X, bod.Y).ToArgb() == Color.Black.ToArgb())
                {
                    continue;
                }

                navstiveno[bod.X, bod.Y] = true;
                fronta.Enqueue(new Point(bod.X + 1, bod.Y));
                fronta.Enqueue(new Point(bod.X - 1, bod.Y));
                fronta.Enqueue(new Point(bod.X, bod.Y + 1));
                fronta.Enqueue(new Point(bod.X, bod.Y - 1));
            }

            for (int x = 10; x < 200; x += 20)
            {
                for (int y = 10; y < 200; y += 20)
                {
                    // Only the centres at 90 and 110 lie strictly between 80 and 120; they belong
                    // to the four covered cells, which need not be reached.
                    bool zakryta = x > 80 && x < 120 && y > 80 && y < 120;
                    Assert.True(zakryta || navstiveno[x, y], "buňka " + x + ", " + y);
                }
            }
        }
    }
}
