namespace Bludiste
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    ///     Na základě previewu mřížky a formuláře sestrojí výsledné bludiště.
    /// </summary>
    public class HerniPlocha
    {
          
        #region Promenne
        
        /// <summary>
        /// Vstup bitmapa zpracovaného formulare.
        /// </summary>
        private Bitmap vstupniObraz;

        /// <summary>
        /// Mřížka.
        /// </summary>
        private Bitmap mrizka;

        /// <summary>Výsledné bludiště.
        /// </summary>
        private Bitmap zaklad;

        /// <summary>
        ///     Pole logiky podkladu.
        /// </summary>
        private int[,] logika;

        /// <summary>
        ///     Velikost čtverečku v mřížce
        /// </summary>
        private int velikostMrizky;

        /// <summary>
        ///     Panel mřížky.
        /// </summary>
        private Graphics g;

        /// <summary>
        ///     Pro fungování Setpixel na Graphics
        /// </summary>
        private Pen p = new Pen(Color.Black, 1);

        /// <summary>
        ///     Jednotlive smery.
        /// </summary>
        private enum smer : int
        {
            Sever = 0, 

            Vychod = 1, 

            Jih = 2, 

            Zapad = 3
        }
        #endregion


        /// <summary>
        ///     Konstruktor herní plochy.
        /// </summary>
        /// <param name="obraz">
        ///     The obraz.
        /// </param>
        /// <param name="velikostMrizky">
        ///     Velikost čtverečku v mřížce.
        /// </param>
        public HerniPlocha(Image obraz, int velikostMrizky)
        {
            // Must be set first, because the rounding helpers on the next line read this field.
            this.velikostMrizky = velikostMrizky;
            // Scales the image down to the nearest multiple of the cell size so that every cell is
            // whole, e.g. 205×130 with cells of 20 becomes 200×120.
            this.vstupniObraz = new Bitmap(obraz, this.ZaokrouhliX(obraz), this.ZaokrouhliY(obraz));

            Random nahoda = new Random();
            
            // Vytvoření mřížky a pozadí bludiště. Jak pozadí, tak i mřížka slouží pro logiku.
            this.VytvorMrizku(this.velikostMrizky);
            // The grid has to exist before the background, since the background is built by
            // drawing the grid over the input.
            this.VytvorZaklad();

            // Zvoleni náhodného počátečního bodu.
            int x = nahoda.Next(0, logika.GetLength(0) / this.velikostMrizky) * velikostMrizky;
            // Picks the top-left corner of a random cell. The upper bound of Next is exclusive, so
            // with width 200 and cells of 20, x is one of 0, 20, …, 180.
            int y = nahoda.Next(0, logika.GetLength(1) / this.velikostMrizky) * velikostMrizky;

            // Náhodné hledání bunky u které je plocha bunky z více jak 92% bílá - tedy prostupná.
            while (this.logika[x, y] != 1)
            {
                // A corner value of 1 marks an open cell not yet visited. The loop ends because
                // the corner at (0, 0) always holds 1 here: every fill starts at index 1, and
                // blocked-cell marking starts at one cell size.
                x = nahoda.Next(0, logika.GetLength(0) / this.velikostMrizky) * velikostMrizky;
                y = nahoda.Next(0, logika.GetLength(1) / this.velikostMrizky) * velikostMrizky;
            }

            // Start algoritmu pro vygenerování bludiště.
            this.ProjdiBludiste(x, y);
        }

        /// <summary>
        /// Zaokrouhleni pro výšku herní.
        /// </summary>
        /// <param name="obraz">The obraz.</param>
        private int ZaokrouhliY(Image obraz)
        {
            // Counts down to the nearest multiple of the cell size; a height smaller than one cell
            // ends at 0.
            int i = obraz.Height;
            for (; i % velikostMrizky != 0; i--)
            {
            }

            return i;
        }

        /// <summary>
        /// Zaokroulhení pro šířku herní.
        /// </summary>
        /// <param name="obraz">The obraz.</param>
        private int ZaokrouhliX(Image obraz)
        {
            // Same rounding as for the height, e.g. 205 with cells of 20 gives 200.
            int i = obraz.Width;
            for (; i % velikostMrizky != 0; i--)
            {
            }

            return i;
        }

        /// <summary>
        ///     Getter zpracovaného obrázku.
        /// </summary>
        public Bitmap Vstup
        {
            get
            {
                return this.vstupniObraz;
            }
        }

        /// <summary>
        ///     Getter herní plochy.
        /// </summary>
        public Bitmap HPlocha
        {
            get
            {
                // Each read disposes the bitmap returned by the previous read, so callers must not
                // keep using an earlier result.
                zaklad.Dispose();
                // A new bitmap starts fully transparent, so open pixels (0) and the edges of
                // blocked cells (5) stay see-through.
                zaklad = new Bitmap(this.logika.GetLength(0), this.logika.GetLength(1));
                for (int i = 0; i < zaklad.Width; i++)
                {
                    for (int j = 0; j < zaklad.Height; j++)
                    {
                        // Remaining wall pixels (1) and visited cell corners (3) are drawn as
                        // walls.
                        if (logika[i, j] == 1 || logika[i, j] == 2 || logika[i, j] == 3)
                        {
                            zaklad.SetPixel(i, j, Color.Black);
                        }

                        // The start cell interior (8) is blue and the goal interior (9) red.
                        if (logika[i, j] == 8)
                        {
                            zaklad.SetPixel(i, j, Color.Blue);
                        }

                        if (logika[i, j] == 9)
                        {
                            zaklad.SetPixel(i, j, Color.Red);
                        }
                    }
                }

                // Dokončení bludiště spodní a pravou čárou.
                for (int i = 0; i < zaklad.Width; i++)
                {
                    // Grid lines lie only at multiples of the cell size below the width and
                    // height, so the last row and column have no line of their own; these two
                    // loops close the outer edge.
                    zaklad.SetPixel(i, zaklad.Height - 1, Color.Black);
                }

                for (int i = 0; i < zaklad.Height; i++)
                {
                    zaklad.SetPixel(zaklad.Width - 1, i, Color.Black);
                }

                return zaklad;
            }
        }

        /// <summary>
        ///     Getter mřížky.
        /// </summary>
        public Bitmap Mrizka
        {
            get
            {
                return mrizka;
            }
        }

        /// <summary>
        /// Vykreslení x souřadnice pro Cíl
        /// </summary>
        public int LogikaRohX()
        {
            // Nalezení x-bodového bodu pro pole logiky
            int logix = 0;
            // Yields width − cell − 1 when that is positive, e.g. 179 for width 200 and cells of
            // 20, and 0 when the width is at most cell + 1.
            for (int i = 0; i + this.velikostMrizky < logika.GetLength(0) - 1; i++)
            {
                logix++;
            }

            return logix;
        }

        /// <summary>
        /// Vykreslení souřadnice y pro Cíl.
        /// </summary>
        public int LogikaRohY()
        {
            // Nalezení y-bodového bodu pro pole logiky
            int logiy = 0;
            // Yields height − cell − 1 when that is positive, e.g. 99 for height 120 and cells of
            // 20.
            for (int j = 0; j + this.velikostMrizky < logika.GetLength(1) - 1; j++)
            {
                logiy++;
            }

            return logiy;
        }

        /// <summary>
        ///     Vytvoří mřížku s čtverci limitovány velikostí mrizky.
        /// </summary>
        /// <param name="velikostMrizky">
        ///     velikost čtverce
        /// </param>
        private void VytvorMrizku(int velikostMrizky)
        {
            // Pixels that are not drawn stay transparent, so drawing this over the input later
            // adds only the lines.
            mrizka = new Bitmap(this.vstupniObraz.Width, this.vstupniObraz.Height);
            int x, y;
            x = 0;
            while (x < mrizka.Width)
            {
                for (y = 0; y < mrizka.Height; y++)
                {
                    mrizka.SetPixel(
                        x, 
                        y, 
                        Color.Black);
                }

                // Vertical lines at 0, n, 2n, …; with the width a multiple of n, the last one is
                // at width − n.
                x += velikostMrizky;
            }

            y = 0;
            while (y < mrizka.Height)
            {
                for (x = 0; x < mrizka.Width; x++)
                {
                    mrizka.SetPixel(
                        x, 
                        y, 
                        Color.Black);
                }

                y += velikostMrizky;
            }
        }


        /// <summary>
        ///     Zjistuje prostupnost bunky v logice.
        /// </summary>
        /// <param name="lRX">
        ///     The lr x.
        /// </param>
        /// <param name="lRY">
        ///     The lr y.
        /// </param>
        /// <returns>
        ///     JeBunkaPristupna
        ///     True - ano.
        /// </returns>
        private bool JeBunkaPristupna(int lRX, int lRY)
        {
            bool jePristupna = true;
            int pocet = 0;

            // Prochází bunku.
            for (int i = lRX + 1; i < lRX + this.velikostMrizky; i++)
            {
                for (int j = lRY + 1; j < lRY + this.velikostMrizky; j++)
                {
                    // Pokud je zajištěná prostupnost alespoň 92%
                    if (this.logika[i, j] == 1)
                    {
                        pocet++;
                        // The limit is 8% of the whole cell area. With cells of 20, 32 dark pixels
                        // out of the 361 inside block the cell; with cells of 4, two are enough.
                        if (pocet >= velikostMrizky * velikostMrizky * 0.08)
                        {
                            jePristupna = false;
                        }
                    }
                }
            }

            return jePristupna;
        }

        /// <summary>
        /// Vyplní bunku hodnotou.
        /// </summary>
        /// <param name="lRX">The lr x.</param>
        /// <param name="lRY">The lr y.</param>
        /// <param name="velikostBunky">The velikost bunky.</param>
        /// <param name="hodnota">The hodnota.</param>
        private void VyplnBunku(int lRX, int lRY, int velikostBunky, int hodnota)
        {
            // Fills only the interior, from lRX + 1 to lRX + size − 1, so grid lines and the
            // corner marker of the cell are kept.
            for (int i = lRX + 1; i < velikostBunky + lRX; i++)
            {
                for (int j = lRY + 1; j < velikostBunky + lRY; j++)
                {
                    logika[i, j] = hodnota;
                }
            }
        }

        /// <summary>
        ///     Vytvoření pozadí bludiště.
        /// </summary>
        private void VytvorZaklad()
        {
            // The grid is drawn over this copy, so its lines become 1 in the logic array.
            zaklad = new Bitmap(this.vstupniObraz);
            logika = new int[zaklad.Width, zaklad.Height];

            // Pouziti funkce z GDI+ pro přičítání bitmap.
            g = Graphics.FromImage(zaklad);
            g.DrawImage(mrizka, 0, 0);
            g.Dispose();
            
            // Dvojita iterovani pres obrazek a pres cely bitmap a po bodu je to rochazeno.
            for (int i = 0; i < zaklad.Width; i++)
            {
                for (int j = 0; j < zaklad.Height; j++)
                {
                    // Pro nedetekci v skale sivych.
                    Color c = zaklad.GetPixel(i, j);

                    // Pokud na bitmapě není bílá, odpovídající bod v logice = 1
                    if (c.ToArgb() != Color.White.ToArgb()
                        && zaklad.GetPixel(i, j) != Color.FromArgb(5, 255, 255, 255)
                        && zaklad.GetPixel(i, j) != Color.FromArgb(11, 254, 254, 254))
                    {
                        // Only opaque pure white and the two exact translucent whites count as
                        // open. Every other pixel becomes 1, near-white and fully transparent ones
                        // included.
                        logika[i, j] = 1;
                    }
                }
            }

            // Vyplnění okrajových buněk logiky hodnotou 0.
            for (int i = 0; i <= logika.GetLength(0) - velikostMrizky; i += velikostMrizky)
            {
                // Border interiors are cleared so border cells count as open whatever the image
                // holds. This must come before the passability pass: it keeps the last row and
                // column from being marked, where OznacBunku would write at index equal to the
                // length.
                this.VyplnBunku(i, 0, velikostMrizky, 0);
            }

            for (int i = 0; i <= logika.GetLength(0) - velikostMrizky; i += velikostMrizky)
            {
                this.VyplnBunku(i, logika.GetLength(1) - velikostMrizky, velikostMrizky, 0);
            }

            for (int i = 0; i <= logika.GetLength(1) - velikostMrizky; i += velikostMrizky)
            {
                this.VyplnBunku(0, i, velikostMrizky, 0);
            }

            for (int i = 0; i <= logika.GetLength(1) - velikostMrizky; i += velikostMrizky)
            {
                this.VyplnBunku(logika.GetLength(0) - velikostMrizky, i, velikostMrizky, 0);
            }

            // Překlad mřížky do logiky.
            for (int i = velikostMrizky; i <= logika.GetLength(0) - velikostMrizky; i += velikostMrizky)
            {
                // The first row and column are skipped; their interiors were cleared above.
                for (int j = velikostMrizky; j <= logika.GetLength(1) - velikostMrizky; j += velikostMrizky)
                {
                    if (!this.JeBunkaPristupna(i, j))
                    {
                        // Blocked cells get 5 on their edges, so their corner no longer reads as
                        // unvisited.
                        this.OznacBunku(i, j, 5);
                    }
                }
            }

            // The corner at (0, 0) stays 1, so the start cell still takes part in generation.
            this.VyplnBunku(0,0,velikostMrizky, 8); //start
            this.VyplnBunku(LogikaRohX(), LogikaRohY(), velikostMrizky, 9); // cil
        }

        /// <summary>
        ///     Označí celý čtverec nastavenou hodnotou v logice.
        /// </summary>
        /// <param name="lRX">
        ///     parametr pro vnitřní foru.
        ///     *0
        /// </param>
        /// <param name="lRY">
        ///     vzor: indexOf(C1)/velikostMrizky * velikostMrizky
        /// </param>
        /// <param name="znacka">
        ///     znacka políčka.
        /// </param>
        private void OznacBunku(int lRX, int lRY, int znacka)
        {
            // Marks all four edge lines, including the right and bottom ones at lRX + n and lRY +
            // n, so both must lie inside the array.
            logika[lRX, lRY] = znacka;
            for (int i = lRX; i < lRX + velikostMrizky; i++)
            {
                logika[i, lRY] = znacka;
            }

            for (int i = lRX; i < lRX + velikostMrizky; i++)
            {
                logika[i, lRY + velikostMrizky] = znacka;
            }

            for (int i = lRY; i < lRY + velikostMrizky; i++)
            {
                logika[lRX, i] = znacka;
            }

            for (int i = lRY; i < lRY + velikostMrizky; i++)
            {
                logika[lRX + velikostMrizky, i] = znacka;
            }
        }

        /// <summary>
        /// Odstranení stěny podle souřadnice a s ohledem na velikost mřížky.
        /// </summary>
        /// <param name="lRX">The lr x.</param>
        /// <param name="lRY">The lr y.</param>
        /// <param name="smer">The smer.</param>
        private void OdstranZed(int lRX, int lRY, smer smer)
        {
            // Only pixels between the corners are cleared, because the corners hold cell state
            // markers. North and west clear this cell's own lines; east and south clear the
            // neighbour's lines at +n.
            if (smer == smer.Sever) 
            {
                for (int i = lRX + 1; i < velikostMrizky + lRX; i++)
                {
                    logika[i, lRY] = 0;
                }
            }
            if (smer == smer.Vychod)
            {
                for (int i = lRY + 1; i < velikostMrizky + lRY; i++)
                {
                    logika[velikostMrizky + lRX, i] = 0;
                }
            }
            if (smer == smer.Jih)
            {
                for (int i = lRX + 1; i < velikostMrizky + lRX; i++)
                {
                    logika[i, velikostMrizky + lRY] = 0;
                }
            }
            if (smer == smer.Zapad)
            {
                for (int i = lRY + 1; i < velikostMrizky + lRY; i++)
                {
                    logika[lRX, i] = 0;
                }
            }
        }

        /// <summary>
        /// Hledá v logice všechny polička označena za prostupná, ale ještě nenavštívená: ne 3.
        /// </summary>
        private bool ExistujiNenavstiveneBunky()
        {
            // Checks only cell corners, the same points the random searches pick; generation ends
            // when none of them holds 1.
            bool ano = false;
            for (int i = 0; i <= logika.GetLength(0) - velikostMrizky; i += velikostMrizky)
            {
                for (int j = 0; j <= logika.GetLength(1) - velikostMrizky; j += velikostMrizky)
                {
                    if (logika[i, j] == 1)
                    {
                        ano = true;
                    }
                }
            }

            return ano;
        }

        /// <summary>
        /// Vyhledávání prostupných bunek v logice vedeno zleva. = ON SPRAVNOU CESTU. Modul mřižky == 0 bychom byli dole nebo v rohu.
        /// </summary>
        /// <param name="lRX">The lr x.</param>
        /// <param name="lRY">The lr y.</param>
        private List<smer> NajdiNenavstiveneSousedy(int lRX, int lRY)
        {
            // A neighbour counts only when its corner holds 1. The edge branches leave out the
            // directions that would index outside the array.
            List<smer> nalezeneBunky = new List<smer>();
            // Bottom-right cell: only west and north exist.
            if (lRX + velikostMrizky == logika.GetLength(0) && lRY + velikostMrizky == logika.GetLength(1))
            {
                // Dole v rohu.
                
                if (logika[lRX - velikostMrizky, lRY] == 1)
                {
                    nalezeneBunky.Add(smer.Zapad);
                }

                if (logika[lRX, lRY - velikostMrizky] == 1)
                {
                    nalezeneBunky.Add(smer.Sever);
                }
            }
            else if (lRX + velikostMrizky == logika.GetLength(0) && lRY > 0)
            {
                // Vpravo v něco.

                if (logika[lRX, lRY + velikostMrizky] == 1)
                {
                    // Right column below the top row: east is missing, and south exists because
                    // the bottom-right case is handled above.
                    nalezeneBunky.Add(smer.Jih);
                }

                if (logika[lRX, lRY - velikostMrizky] == 1)
                {
                    nalezeneBunky.Add(smer.Sever);
                }

                if (logika[lRX - velikostMrizky, lRY] == 1)
                {
                    nalezeneBunky.Add(smer.Zapad);
                }
            }
            else if (lRY + velikostMrizky == logika.GetLength(1) && lRX > 0)
            {
                // Dole v něco.
                if (logika[lRX - velikostMrizky, lRY] == 1)
                {
                    // Bottom row left of the last column: east exists because the bottom-right
                    // case is handled above.
                    nalezeneBunky.Add(smer.Zapad);
                }

                if (logika[lRX + velikostMrizky, lRY] == 1)
                {
                    nalezeneBunky.Add(smer.Vychod);
                }

                if (logika[lRX, lRY - velikostMrizky] == 1)
                {
                    nalezeneBunky.Add(smer.Sever);
                }
            }
            else
            {
                // Normální prostředí v normální logice.
                if (lRY - velikostMrizky >= 0 && logika[lRX, lRY - velikostMrizky] == 1)
                {
                    // All other cells check each bound, including the top-right and bottom-left
                    // cells.
                    nalezeneBunky.Add(smer.Sever);
                }

                if (lRX - velikostMrizky >= 0 && logika[lRX - velikostMrizky, lRY] == 1)
                {
                    nalezeneBunky.Add(smer.Zapad);
                }

                if (lRX + velikostMrizky < logika.GetLength(0) && logika[lRX + velikostMrizky, lRY] == 1)
                {
                    nalezeneBunky.Add(smer.Vychod);
                }

                if (lRY + velikostMrizky < logika.GetLength(1) && logika[lRX, lRY + velikostMrizky] == 1)
                {
                    nalezeneBunky.Add(smer.Jih);
                }
            }

            return nalezeneBunky;
        }

        /// <summary>
        /// Algoritmické zásobník hledání
        /// </summary>
        /// <param name="lRX">The lr x.</param>
        /// <param name="lRY">The lr y.</param>
        private void ProjdiBludiste(int lRX, int lRY)
        {
            // Depth-first generation with an explicit stack. The two stacks are always pushed and
            // popped together and hold the cell corners of the current path.
            Random r = new Random();
            Stack<int> stackX = new Stack<int>();
            Stack<int> stackY = new Stack<int>();
            logika[lRX, lRY] = 3;
            int x = lRX;
            int y = lRY;
            stackX.Push(x);
            stackY.Push(y);
            while (this.ExistujiNenavstiveneBunky())
            {
                // Random.Next(0) returns 0, so this is harmless when the list is empty. The list
                // is rebuilt on every call but stays the same until a cell is marked.
                int urciSmer = r.Next(NajdiNenavstiveneSousedy(x, y).Count);
                if (this.NajdiNenavstiveneSousedy(x, y).Count > 0)
                {
                    if (this.NajdiNenavstiveneSousedy(x, y)[urciSmer] == smer.Sever)
                    {
                        // The current cell is pushed before moving, so it is revisited when the
                        // new branch runs out.
                        stackX.Push(x);
                        stackY.Push(y);
                        // The wall is removed before the coordinates change, because OdstranZed
                        // measures from the current cell.
                        this.OdstranZed(x, y, smer.Sever);
                        
                        y -= velikostMrizky;
                        logika[x, y] = 3;
                    }
                    else if (this.NajdiNenavstiveneSousedy(x, y)[urciSmer] == smer.Vychod)
                    {
                        stackX.Push(x);
                        stackY.Push(y);
                        this.OdstranZed(x, y, smer.Vychod);
                        x += velikostMrizky;
                        logika[x, y] = 3;
                    }
                    else if (this.NajdiNenavstiveneSousedy(x, y)[urciSmer] == smer.Jih)
                    {
                        stackX.Push(x);
                        stackY.Push(y);
                        this.OdstranZed(x, y, smer.Jih);
                        y += velikostMrizky;
                        logika[x, y] = 3;
                    }
                    else if (this.NajdiNenavstiveneSousedy(x, y)[urciSmer] == smer.Zapad)
                    {
                        stackX.Push(x);
                        stackY.Push(y);
                        this.OdstranZed(x, y, smer.Zapad);
                        x -= velikostMrizky;
                        logika[x, y] = 3;
                    }
                }
                else
                {
                    if (stackX.Count > 0)
                    {
                        // Steps back one cell along the path.
                        x = stackX.Pop();
                        y = stackY.Pop();
                    }
                    else
                    {
                        // With the stack empty, no cell reached so far has an unvisited neighbour.
                        // Generation restarts at a random unvisited cell without opening a wall to
                        // it, so that region forms its own tree. The search ends because the loop
                        // condition has just found a corner holding 1 among these same points.
                        int i = r.Next(0, logika.GetLength(0) / this.velikostMrizky) * velikostMrizky;
                        int j = r.Next(0, logika.GetLength(1) / this.velikostMrizky) * velikostMrizky;
                        while (this.logika[i, j] != 1)
                        {
                            i = r.Next(0, logika.GetLength(0) / this.velikostMrizky) * velikostMrizky;
                            j = r.Next(0, logika.GetLength(1) / this.velikostMrizky) * velikostMrizky;
                        }

                        x = i;
                        y = j;
                        logika[i, j] = 3;
                    }
                }
            }
        }
    }
}
