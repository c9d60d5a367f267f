/*
 * Applies image filters to a working bitmap held by ObrazkovyProcesor: grayscale, a sharpening
 * convolution, a Sobel edge map and a Canny-style edge pipeline. Each public method reads the
 * current bitmap and either overwrites it or replaces it with a new one, so filters chain in the
 * order they are called and ZpracovanyObraz exposes the latest result. ConvMatice bundles a
 * kernel, its size, a divisor and an offset for the private convolution routine; Zaostri builds
 * one and passes it in. Both edge methods turn the image into black edges on white. Every pixel is
 * read and written through GetPixel and SetPixel.
 */
using System;
using System.Drawing;

namespace Bludiste
{
    /// <summary>
    /// Square convolution kernel read by BezpObrazConv. Velikost is the side length, Matice the
    /// weights, Faktor the divisor applied to each weighted sum, and Offset is added after that
    /// division.
    /// </summary>
    public class ConvMatice
    {
        /// <summary>
        /// Holds the array it is given rather than a copy, so writes made through the Matice getter
        /// later, as the constructor does, change the weights without recomputing Faktor.
        /// </summary>
        private int[,] _matice;
        private int _velikost;

        /// <summary>
        /// Has a public setter, so it can be changed after Matice has computed it; BezpObrazConv
        /// returns without doing anything when it is 0.
        /// </summary>
        public int Faktor { get; set; }
        /// <summary>
        /// Added to every channel after the division by Faktor and before clamping to 0..255.
        /// </summary>
        public int Offset { get; set; }

        public int[,] Matice
        {
            set
            {
                _matice = value;
                // Faktor becomes the sum of the top-left Velikost×Velikost weights, so Velikost
                // must be set before Matice, and the array must be at least that large or indexing
                // throws. For the Zaostri kernel the sum is 11 − 4·2 = 3.
                Faktor = 0;
                for (int i = 0; i < Velikost; i++)
                    for (int j = 0; j < Velikost; j++)
                        Faktor += _matice[i, j];

                // A zero sum, as with kernels whose weights cancel out, falls back to 1 so the
                // division in BezpObrazConv is never by zero; such kernels then give the raw
                // weighted sum plus Offset.
                if (Faktor == 0)
                    Faktor = 1;
            }

            get
            {
                return _matice;
            }
        }

        public int Velikost
        {
            set
            {
                // Only the odd sizes 1, 3, 5 and 7 are kept, so Velikost / 2 is a whole radius
                // around a centre pixel; any other value, such as 4 or 9, becomes 5.
                switch (value)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7: _velikost = value;
                        break;
                    default: _velikost = 5;
                        break;
                }
            }

            get
            {
                return _velikost;
            }
        }

        /// <summary>
        /// The default is a 5×5 identity kernel: a single 1 at the centre, divisor 1 and offset 0,
        /// so convolving with it leaves pixels unchanged. Matice is assigned while _velikost is
        /// still 0, so the setter's sum loop runs zero times and Faktor is then set explicitly.
        /// </summary>
        public ConvMatice()
        {
            Matice = new int[5, 5];
            Matice[2, 2] = 1;
            _velikost = 5;
            Offset = 0;
            Faktor = 1;
        }
    }

    /// <summary>
    /// Owns one working bitmap that every filter method reads and replaces or overwrites, so the
    /// order of calls decides the result.
    /// </summary>
    public class ObrazkovyProcesor  
    {       
        Bitmap aktualBitmap;
        
        public ObrazkovyProcesor(Image obraz)
        {
            // Bitmap(Image) draws the source into a new bitmap, so the filters do not alter the
            // caller's Image object.
            aktualBitmap = new Bitmap(obraz);
        }
        /// <summary>
        /// Returns the working bitmap itself, not a copy. Zaostri and Sobel write into that same
        /// object, while NastavGrayscale and Canny assign a new one, so a reference taken earlier
        /// sees only the in-place changes.
        /// </summary>
        public Bitmap ZpracovanyObraz 
        {
            get
            {
                return aktualBitmap;
            }
        }

        public void NastavGrayscale()
        {
            // Works on a clone and swaps it in at the end.
            Bitmap pomBitmap = (Bitmap)aktualBitmap.Clone();
            Color pom;
            for (int x = 0; x < pomBitmap.Width; x++)
            {
                for (int y = 0; y < pomBitmap.Height; y++)
                {
                    pom = pomBitmap.GetPixel(x, y);
                    // The three weights sum to 1.0, so the result stays within 0..255; the byte
                    // cast truncates, so pure red gives 255·0.299 = 76.245 → 76. FromArgb with
                    // three arguments makes the pixel fully opaque.
                    byte hodnota = (byte)(pom.R * 0.299 + pom.G * 0.587 + pom.B * 0.114);
                    pomBitmap.SetPixel(x, y, Color.FromArgb(hodnota, hodnota, hodnota));
                }
            }
            aktualBitmap = pomBitmap;
        }

        /// <summary>
        /// Convolves the working bitmap with fmat, clamping each channel to 0..255 and leaving a
        /// border fradius pixels wide untouched.
        /// </summary>
        private void BezpObrazConv( ConvMatice fmat)
        {
            if (fmat.Faktor == 0)
                return;

            // Reads come from this snapshot while writes go to aktualBitmap, so every output pixel
            // is computed from unfiltered neighbours rather than from ones already changed in this
            // pass.
            Bitmap pom = (Bitmap)aktualBitmap.Clone();

            int x, y, fx, fy; 
            int fradius = fmat.Velikost / 2;
            int R, G, B;

            // With Velikost 3 the radius is 1, so rows 1..Height−2 and columns 1..Width−2 are
            // processed and the outer ring keeps its old colours.
            for (y = fradius; y < pom.Height - fradius; y++)
                for (x = fradius; x < pom.Width - fradius; x++)
                {
                    R = G = B = 0;

                    for (fy = 0; fy < fmat.Velikost; fy++)
                        for (fx = 0; fx < fmat.Velikost; fx++)
                        {
                            // Kernel row fy maps to a vertical offset and column fx to a
                            // horizontal one; subtracting fradius centres the kernel on (x, y).
                            Color pomC = pom.GetPixel(x + fx - fradius, y + fy - fradius);
                            R += fmat.Matice[fy, fx] * pomC.R;
                            G += fmat.Matice[fy, fx] * pomC.G;
                            B += fmat.Matice[fy, fx] * pomC.B;
                        }

                    // Integer division truncates toward zero before Offset is added and the clamp
                    // is applied. For sharpening, a centre of 100 among neighbours of 100 gives
                    // 300 / 3 = 100, unchanged; a centre of 200 among neighbours of 100 gives
                    // (2200 − 800) / 3 = 466, clamped to 255.
                    R = Math.Min(Math.Max(R / fmat.Faktor + fmat.Offset, 0), 255);
                    G = Math.Min(Math.Max(G / fmat.Faktor + fmat.Offset, 0), 255);
                    B = Math.Min(Math.Max(B / fmat.Faktor + fmat.Offset, 0), 255);

                    aktualBitmap.SetPixel(x, y, Color.FromArgb(R, G, B));
                }
        }

        /// <summary>
        /// Sharpens with a 3×3 kernel. Velikost is set first so the Matice setter sums nine weights
        /// and Faktor becomes 3.
        /// </summary>
        public void Zaostri()
        {
            ConvMatice fmat = new ConvMatice();
            fmat.Velikost = 3;
            fmat.Matice = new int[,] { { 0, -2, 0 }, { -2, 11, -2 }, { 0, -2, 0 } };

            BezpObrazConv(fmat);
        }

        //kanny detekce
        public void Canny(int prah)
        {
            
            // Runs a Canny-style detector on R, G and B separately: a 5×5 Gaussian blur, Sobel
            // gradients, direction quantisation, non-maximum suppression and one threshold prah. A
            // pixel becomes black if any channel survives and white otherwise, and the result
            // replaces aktualBitmap with a new bitmap.
            Bitmap Snimek = aktualBitmap;
            
            
            int sirka = Snimek.Width;
            int vyska = Snimek.Height;
            //1. redukce sumu obrazku

            Bitmap aktualObrazekGauss = new Bitmap(sirka, vyska);

            // Copying the channels into int arrays lets the blur use plain indexing instead of
            // calling GetPixel for every kernel tap.
            int[,] rastr_R = new int[sirka, vyska];
            int[,] rastr_G = new int[sirka, vyska];
            int[,] rastr_B = new int[sirka, vyska];

            //nacteni hodnot do rastru
            for (int i = 0; i < sirka; i++)
            {
                for (int j = 0; j < vyska; j++)
                {
                    rastr_R[i, j] = Snimek.GetPixel(i, j).R;
                    rastr_G[i, j] = Snimek.GetPixel(i, j).G;
                    rastr_B[i, j] = Snimek.GetPixel(i, j).B;
                }
            }

            int piR, piG, piB;
            //aplikace gaussova filtru
            for (int i = 2; i < Snimek.Width - 2; i++)
            {
                for (int j = 2; j < Snimek.Height - 2; j++)
                {
                    // The 5×5 weights sum to 273, so dividing by 273 keeps a flat area unchanged:
                    // all 100 gives 27300 / 273 = 100. The 2-pixel border of aktualObrazekGauss is
                    // never written and keeps the new bitmap's initial pixels, which then feed the
                    // gradients near the edges.
                    piR = (rastr_R[i - 2, j - 2] + rastr_R[i - 1, j - 2] * 4 + rastr_R[i, j - 2] * 7 + rastr_R[i + 1, j - 2] * 4 + rastr_R[i + 2, j - 2] +
                         rastr_R[i - 2, j - 1] * 4 + rastr_R[i - 1, j - 1] * 16 + rastr_R[i, j - 1] * 26 + rastr_R[i + 1, j - 1] * 16 + rastr_R[i + 2, j - 1] * 4 +
                         rastr_R[i - 2, j] * 7 + rastr_R[i - 1, j] * 26 + rastr_R[i, j] * 41 + rastr_R[i + 1, j] * 26 + rastr_R[i + 2, j] * 7 +
                         rastr_R[i - 2, j + 1] * 4 + rastr_R[i - 1, j + 1] * 16 + rastr_R[i, j + 1] * 26 + rastr_R[i + 1, j + 1] * 16 + rastr_R[i + 2, j + 1] * 4 +
                         rastr_R[i - 2, j + 2] + rastr_R[i - 1, j + 2] * 4 + rastr_R[i, j + 2] * 7 + rastr_R[i + 1, j + 2] * 4 + rastr_R[i + 2, j + 2]) / 273;
                    //zeleny kanal
                    piG = (rastr_G[i - 2, j - 2] + rastr_G[i - 1, j - 2] * 4 + rastr_G[i, j - 2] * 7 + rastr_G[i + 1, j - 2] * 4 + rastr_G[i + 2, j - 2] +
                        rastr_G[i - 2, j - 1] * 4 + rastr_G[i - 1, j - 1] * 16 + rastr_G[i, j - 1] * 26 + rastr_G[i + 1, j - 1] * 16 + rastr_G[i + 2, j - 1] * 4 +
                        rastr_G[i - 2, j] * 7 + rastr_G[i - 1, j] * 26 + rastr_G[i, j] * 41 + rastr_G[i + 1, j] * 26 + rastr_G[i + 2, j] * 7 +
                        rastr_G[i - 2, j + 1] * 4 + rastr_G[i - 1, j + 1] * 16 + rastr_G[i, j + 1] * 26 + rastr_G[i + 1, j + 1] * 16 + rastr_G[i + 2, j + 1] * 4 +
                        rastr_G[i - 2, j + 2] + rastr_G[i - 1, j + 2] * 4 + rastr_G[i, j + 2] * 7 + rastr_G[i + 1, j + 2] * 4 + rastr_G[i + 2, j + 2]) / 273;
                    //modry kanal
                    piB = (rastr_B[i - 2, j - 2] + rastr_B[i - 1, j - 2] * 4 + rastr_B[i, j - 2] * 7 + rastr_B[i + 1, j - 2] * 4 + rastr_B[i + 2, j - 2] +
                        rastr_B[i - 2, j - 1] * 4 + rastr_B[i - 1, j - 1] * 16 + rastr_B[i, j - 1] * 26 + rastr_B[i + 1, j - 1] * 16 + rastr_B[i + 2, j - 1] * 4 +
                        rastr_B[i - 2, j] * 7 + rastr_B[i - 1, j] * 26 + rastr_B[i, j] * 41 + rastr_B[i + 1, j] * 26 + rastr_B[i + 2, j] * 7 +
                        rastr_B[i - 2, j + 1] * 4 + rastr_B[i - 1, j + 1] * 16 + rastr_B[i, j + 1] * 26 + rastr_B[i + 1, j + 1] * 16 + rastr_B[i + 2, j + 1] * 4 +
                        rastr_B[i - 2, j + 2] + rastr_B[i - 1, j + 2] * 4 + rastr_B[i, j + 2] * 7 + rastr_B[i + 1, j + 2] * 4 + rastr_B[i + 2, j + 2]) / 273;

                    aktualObrazekGauss.SetPixel(i, j, Color.FromArgb(piR, piG, piB));
                }
            }
            // The blurred image is read back into arrays so the gradient stage indexes them
            // directly.
            int[,] Rastr_ctverecR = new int[sirka, vyska];
            int[,] Rastr_ctverecG = new int[sirka, vyska];
            int[,] Rastr_ctverecB = new int[sirka, vyska];
            //vytvarim rast

            for (int i = 0; i < sirka; i++)
            {
                for (int j = 0; j < vyska; j++)
                {
                    Rastr_ctverecR[i, j] = aktualObrazekGauss.GetPixel(i, j).R;
                    Rastr_ctverecG[i, j] = aktualObrazekGauss.GetPixel(i, j).G;
                    Rastr_ctverecB[i, j] = aktualObrazekGauss.GetPixel(i, j).B;
                }
            }
            //2. nalezeni hran

            int[,] SobelX = new int[,] { { -1, 0, 1 }, { -2, 0, 2 }, { -1, 0, 1 } };//matice
            int[,] SobelY = new int[,] { { 1, 2, 1 }, { 0, 0, 0 }, { -1, -2, -1 } };//matice

            int gXR = 0;
            int gYR = 0;
            int gXG = 0;
            int gYG = 0;
            int gXB = 0;
            int gYB = 0;

            int[,] magR = new int[sirka, vyska];
            int[,] magG = new int[sirka, vyska];
            int[,] magB = new int[sirka, vyska];
            int thetaR, thetaG, thetaB;
            int[,] SmerR = new int[sirka, vyska];
            int[,] SmerG = new int[sirka, vyska];
            int[,] SmerB = new int[sirka, vyska];

            // Sobel gradients for each channel over inner pixels; the outermost ring stays 0 in
            // the magnitude and direction arrays.
            for (int x = 1; x < Snimek.Width - 1; x++)
            {
                for (int y = 1; y < Snimek.Height - 1; y++)
                {
                    gXR = 0;
                    gYR = 0;
                    gXG = 0;
                    gYG = 0;
                    gXB = 0;
                    gYB = 0;

                    for (int j = -1; j < 2; j++)
                    {
                        for (int i = -1; i < 2; i++)
                        {
                            int pomR = Rastr_ctverecR[x + i, y + j];
                            gXR += SobelX[j + 1, i + 1] * pomR;
                            gYR += SobelY[j + 1, i + 1] * pomR;

                            int pomG = Rastr_ctverecG[x + i, y + j];
                            gXG += SobelX[j + 1, i + 1] * pomG;
                            gYG += SobelY[j + 1, i + 1] * pomG;
                          
                            int pomB = Rastr_ctverecB[x + i, y + j];
                            gXB += SobelX[j + 1, i + 1] * pomB;
                            gYB += SobelY[j + 1, i + 1] * pomB;
                        }
                    }
                    //vypocet hodnoty magnitudy a smeru 
                    magR[x, y] = (int)Math.Sqrt((gXR * gXR) + (gYR * gYR));
                    // Magnitudes are truncated to int. A full 0→255 step across columns gives gX =
                    // 1020 and gY = 0, so a magnitude of 1020.
                    magG[x, y] = (int)Math.Sqrt((gXG * gXG) + (gYG * gYG));
                    magB[x, y] = (int)Math.Sqrt((gXB * gXB) + (gYB * gYB));

                    //výpočet úhlu 
                    thetaR = ((int)(Math.Atan2(gYR, gXR) * (180 / Math.PI)) + 180) % 180;
                    // Atan2 returns −180..180 degrees; the int cast, +180 and %180 fold it to
                    // 0..179, so opposite gradients share one direction. Because theta is an int,
                    // every value lands in exactly one band: gX = 0 with gY > 0 gives 90 → 270 %
                    // 180 = 90 → code 2, and 170 → 0. Theta 0 fails the first test but is already
                    // 0.
                    if (thetaR > 0 && thetaR < 22.5 || thetaR > 157.5 && thetaR < 180)
                        thetaR = 0;
                    if (thetaR > 22.5 && thetaR < 67.5)
                        thetaR = 45;
                    if (thetaR > 67.5 && thetaR < 112.5)
                        thetaR = 90;
                    if (thetaR > 112.5 && thetaR < 157.5)
                        thetaR = 135;
                    //zaokrouhleni smeru hrany
                    if (thetaR == 0)
                        SmerR[x, y] = 0;
                    else if (thetaR == 45)
                        SmerR[x, y] = 1;
                    else if (thetaR == 90)
                        SmerR[x, y] = 2;
                    else if (thetaR == 135)
                        SmerR[x, y] = 3;

                    thetaG = ((int)(Math.Atan2(gYG, gXG) * (180 / Math.PI)) + 180) % 180;
                    if (thetaG > 0 && thetaG < 22.5 || thetaG > 157.5 && thetaG < 180)
                        thetaG = 0;
                    if (thetaG > 22.5 && thetaG < 67.5)
                        thetaG = 45;
                    if (thetaG > 67.5 && thetaG < 112.5)
                        thetaG = 90;
                    if (thetaG > 112.5 && thetaG < 157.5)
                        thetaG = 135;
                    //zaokrouhleni smeru hrany
                    if (thetaG == 0)
                        SmerG[x, y] = 0;
                    else if (thetaG == 45)
                        SmerG[x, y] = 1;
                    else if (thetaG == 90)
                        SmerG[x, y] = 2;
                    else if (thetaG == 135)
                        SmerG[x, y] = 3;

                    thetaB = ((int)(Math.Atan2(gYB, gXB) * (180 / Math.PI)) + 180) % 180;
                    if (thetaB > 0 && thetaB < 22.5 || thetaB > 157.5 && thetaB < 180)
                        thetaB = 0;
                    if (thetaB > 22.5 && thetaB < 67.5)
                        thetaB = 45;
                    if (thetaB > 67.5 && thetaB < 112.5)
                        thetaB = 90;
                    if (thetaB > 112.5 && thetaB < 157.5)
                        thetaB = 135;
                    //zaokrouhleni smeru hrany
                    if (thetaB == 0)
                        SmerB[x, y] = 0;
                    else if (thetaB == 45)
                        SmerB[x, y] = 1;
                    else if (thetaB == 90)
                        SmerB[x, y] = 2;
                    else if (thetaB == 135)
                        SmerB[x, y] = 3;
                }
            }

            //3. nonmaximum suppresssion
            int[,] NonMR = new int[sirka, vyska];
            int[,] NonMG = new int[sirka, vyska];
            int[,] NonMB = new int[sirka, vyska];
           
            // Keeps a magnitude only where it is strictly greater than both neighbours along the
            // quantised direction: code 0 compares left and right, 1 compares (i−1, j+1) and (i+1,
            // j−1), 2 compares above and below, and 3 compares (i−1, j−1) and (i+1, j+1). Equal
            // neighbours, as on a two-pixel-wide ridge, suppress both pixels. Unvisited entries
            // stay 0.
            for (int i = 2; i < sirka - 2; i++)
            {
                for (int j = 2; j < vyska - 2; j++)
                {
                    //červená složka
                    if (SmerR[i, j] == 0)
                    {
                        //potlaceni hrany pokud nesplnuje pravidla
                        if (magR[i - 1, j] < magR[i, j] && magR[i + 1, j] < magR[i, j])
                            NonMR[i, j] = magR[i, j];
                        else
                            NonMR[i, j] = 0;
                    }
                    if (SmerR[i, j] == 1)
                    {
                        if (magR[i - 1, j + 1] < magR[i, j] && magR[i + 1, j - 1] < magR[i, j])
                            NonMR[i, j] = magR[i, j];
                        else
                            NonMR[i, j] = 0;
                    }
                    if (SmerR[i, j] == 2)
                    {
                        if (magR[i, j - 1] < magR[i, j] && magR[i, j + 1] < magR[i, j])
                            NonMR[i, j] = magR[i, j];
                        else
                            NonMR[i, j] = 0;
                    }
                    if (SmerR[i, j] == 3)
                    {
                        if (magR[i - 1, j - 1] < magR[i, j] && magR[i + 1, j + 1] < magR[i, j])
                            NonMR[i, j] = magR[i, j];
                        else
                            NonMR[i, j] = 0;
                    }

                    //zelená složka
                    if (SmerG[i, j] == 0)
                    {
                        if (magG[i - 1, j] < magG[i, j] && magG[i + 1, j] < magG[i, j])
                            NonMG[i, j] = magG[i, j];
                        else
                            NonMG[i, j] = 0;
                    }
                    if (SmerG[i, j] == 1)
                    {
                        if (magG[i - 1, j + 1] < magG[i, j] && magG[i + 1, j - 1] < magG[i, j])
                            NonMG[i, j] = magG[i, j];
                        else
                            NonMG[i, j] = 0;
                    }
                    if (SmerG[i, j] == 2)
                    {
                        if (magG[i, j - 1] < magG[i, j] && magG[i, j + 1] < magG[i, j])
                            NonMG[i, j] = magG[i, j];
                        else
                            NonMG[i, j] = 0;
                    }
                    if (SmerG[i, j] == 3)
                    {
                        if (magG[i - 1, j - 1] < magG[i, j] && magG[i + 1, j + 1] < magG[i, j])
                            NonMG[i, j] = magG[i, j];
                        else
                            NonMG[i, j] = 0;
                    }

                    //modrá složka
                    if (SmerB[i, j] == 0)
                    {
                        if (magB[i - 1, j] < magB[i, j] && magB[i + 1, j] < magB[i, j])
                            NonMB[i, j] = magB[i, j];
                        else
                            NonMB[i, j] = 0;
                    }
                    if (SmerB[i, j] == 1)
                    {
                        if (magB[i - 1, j + 1] < magB[i, j] && magB[i + 1, j - 1] < magB[i, j])
                            NonMB[i, j] = magB[i, j];
                        else
                            NonMB[i, j] = 0;
                    }
                    if (SmerB[i, j] == 2)
                    {
                        if (magB[i, j - 1] < magB[i, j] && magB[i, j + 1] < magB[i, j])
                            NonMB[i, j] = magB[i, j];
                        else
                            NonMB[i, j] = 0;
                    }
                    if (SmerB[i, j] == 3)
                    {
                        if (magB[i - 1, j - 1] < magB[i, j] && magB[i + 1, j + 1] < magB[i, j])
                            NonMB[i, j] = magB[i, j];
                        else
                            NonMB[i, j] = 0;
                    }
                }
            }

            //4. prahovani
            int T = Convert.ToInt16(prah);

            // T comes from Convert.ToInt16 just above, which throws OverflowException for a prah
            // outside −32768..32767.
            int[,] vystupR = new int[sirka, vyska];
            int[,] vystupG = new int[sirka, vyska];
            int[,] vystupB = new int[sirka, vyska];
            Bitmap vystupObrazek = new Bitmap(sirka, vyska);
            // The 2-pixel border of vystupObrazek is never written and keeps the bitmap's initial
            // pixels.
            for (int i = 2; i < sirka - 2; i++)
            {
                for (int j = 2; j < vyska - 2; j++)
                {
                    // The comparison is strict: with prah 100 a suppressed magnitude of 100 is not
                    // an edge, but 101 is.
                    if (NonMR[i, j] > T)
                        vystupR[i, j] = 1;
                    else
                        vystupR[i, j] = 0;
                    if (NonMG[i, j] > T)
                        vystupG[i, j] = 1;
                    else
                        vystupG[i, j] = 0;
                    if (NonMB[i, j] > T)
                        vystupB[i, j] = 1;
                    else
                        vystupB[i, j] = 0;

                    // Any single channel above the threshold is enough to make the pixel an opaque
                    // black edge.
                    if (vystupR[i, j] == 1 || vystupG[i, j] == 1 || vystupB[i, j] == 1)
                        vystupObrazek.SetPixel(i, j, Color.FromArgb(255, 0, 0, 0));
                    else
                        vystupObrazek.SetPixel(i, j, Color.FromArgb(255, 255, 255, 255));
                }
            }

            aktualBitmap = vystupObrazek;
        }

        public void Sobel()
        {
            // HranovyObrazek and Snimek are the same object as aktualBitmap, so edges are written
            // in place. This works because every read comes from the arrays filled before the
            // first SetPixel.
            Bitmap Snimek = aktualBitmap;
            Bitmap HranovyObrazek = aktualBitmap;
            int sirka = Snimek.Width;
            int vyska = Snimek.Height;


            int[,] SobelovaMaskaX = new int[,] { { -1, 0, 1 }, { -2, 0, 2 }, { -1, 0, 1 } };
            int[,] SobelovaMaskaY = new int[,] { { 1, 2, 1 }, { 0, 0, 0 }, { -1, -2, -1 } };


            int[,] Rastr_R = new int[sirka, vyska];
            int[,] Rastr_G = new int[sirka, vyska];
            int[,] Rastr_B = new int[sirka, vyska];


            //ukládání hodnot do rastru: pro barvu R, G a B

            int Prah = 16384;


            // Snapshots all three channels before any pixel is overwritten.
            for (int i = 0; i < sirka; i++)
            {
                for (int j = 0; j < vyska; j++)
                {
                    Rastr_R[i, j] = Snimek.GetPixel(i, j).R;
                    Rastr_G[i, j] = Snimek.GetPixel(i, j).G;
                    Rastr_B[i, j] = Snimek.GetPixel(i, j).B;
                }
            }

            //----------------------------//
            //Sobelův detektor hranvRGB//
            //----------------------------//


            // Inicializace
            int gXR = 0;
            int gYR = 0;
            int gXG = 0;
            int gYG = 0;
            int gXB = 0;
            int gYB = 0;


            //nastavení hodnot prahů (posouvání obrázku - vždy o dimenze masky od okraje obrázku)
            // Aplikace filtrů
            for (int x = 1; x < Snimek.Width - 1; x++)
            {
                // Only inner pixels are written; the 1-pixel border keeps its original colours.
                for (int y = 1; y < Snimek.Height - 1; y++)
                {
                    gXR = 0;
                    gYR = 0;
                    gXG = 0;
                    gYG = 0;
                    gXB = 0;
                    gYB = 0;

                    //inicializace pixelu R, G, B
                    int pomR=0;
                    int pomG=0;
                    int pomB=0;

                    for (int j = -1; j < 2; j++) //projde koordináty v rastru namísto pomocí tovární metody GetPixel
                        //v každém pixlu v matici o velikosti 3x3 seštítá podle SobelovyMasky
                    {

                        for (int i = -1; i < 2; i++)
                        {
                            //výpočty filtrů
                            pomR = Rastr_R[x + i, y + j];
                            gXR += SobelovaMaskaX[j + 1, i + 1] * pomR;
                            gYR += SobelovaMaskaY[j + 1, i + 1] * pomR;


                            //pro zelenou
                            pomG = Rastr_G[x + i, y + j];
                            gXG += SobelovaMaskaX[j + 1, i + 1] * pomG;
                            gYG += SobelovaMaskaY[j + 1, i + 1] * pomG;


                            //pro modrou
                            pomB = Rastr_B[x + i, y + j];
                            gXB += SobelovaMaskaX[j + 1, i + 1] * pomB;
                            gYB += SobelovaMaskaY[j + 1, i + 1] * pomB;
                        }
                    }

                    // Compares the squared magnitude with 16384 = 128², which avoids a square
                    // root: a channel counts as an edge when its gradient magnitude exceeds 128. A
                    // vertical 0|255 step gives gX = 1020 and 1020² = 1040400 > 16384, so the
                    // pixel turns black.
                    if ((gXR * gXR) + (gYR * gYR) > Prah || (gXG * gXG) + (gYG * gYG) > Prah || (gXB * gXB) + (gYB * gYB) > Prah)
                        HranovyObrazek.SetPixel(x, y, Color.Black);//pokud je pixel větší než prah, tak vykreslím černý pixel
                    else
                        HranovyObrazek.SetPixel(x, y, Color.White);
                }
            }
            // Assigns the same object that was already edited in place, so aktualBitmap is
            // unchanged as a reference.
            aktualBitmap = HranovyObrazek;

        }

   }
}
