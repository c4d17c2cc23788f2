/*
 * Runs routines of the numerical library on inputs whose results are known exactly or from tables,
 * and compares them to several decimals. Most tests build the input arrays, call one routine and
 * read the result from the arrays passed in or from properties of the routine's object; several
 * reuse an object for a second call, such as an inverse transform or a reseeded generator. The
 * last regions drive routines into their error paths and limits, where a WinForms timer closes any
 * dialog a routine opens so the test can go on.
 */
using System;
using PeldaRa.FastFourierTransform;
using PeldaRa.FourierAndSpectralApplications;
using PeldaRa.IntegrationOfFunctions;
using PeldaRa.IntegrationOfOrdinaryDifferentialEquations;
using PeldaRa.LessNumericalAlgorithms;
using PeldaRa.MinimizationOrMaximizationOfFunctions;
using PeldaRa.ModelingOfData;
using PeldaRa.PartialDifferentialEquations;
using PeldaRa.RandomNumbers;
using PeldaRa.Sorting;
using PeldaRa.SpecialFunctions;
using Xunit;

namespace LASAF.Tests
{
    /// <summary>
    /// Numerical routines of 014_PeldaRa, each checked against a known result.
    /// </summary>
    public class PeldaRaTests
    {
        #region Fourier transforms

        [Fact]
        public void RealftGivesTheSpectrumOfACosineAndInvertsIt()
        {
            // A constant 0.5 plus a cosine at frequency 3 of 16.
            double[] data = new double[16];
            for (int j = 0; j < 16; j++)
                data[j] = 0.5 + Math.Cos(2.0 * Math.PI * 3 * j / 16);
            double[] original = (double[])data.Clone();
            Realft r = new Realft();

            // The forward result is packed in place: data[0] holds the sum, and frequency k has
            // its real and imaginary parts at 2k and 2k + 1, so frequency 3 is at 6 and 7 and
            // frequency 2 at 4.
            r.realft(data, 16, 1);
            Assert.Equal(8.0, data[0], 10);   // DC: 16 * 0.5
            Assert.Equal(8.0, data[6], 10);   // Re F3 = n/2
            Assert.Equal(0.0, data[7], 10);
            Assert.Equal(0.0, data[4], 10);

            // The inverse returns n / 2 times the input, hence the factor 2 / 16.
            r.realft(data, 16, -1);
            for (int j = 0; j < 16; j++)
                Assert.Equal(original[j], data[j] * 2.0 / 16, 10);
        }

        [Fact]
        public void ConvlvConvolvesWithAWrappedResponseThroughTwofft()
        {
            const ulong n = 16;
            double[] data = new double[n];
            for (ulong j = 0; j < n; j++)
                data[j] = (j * 7) % 5;
            double[] respns = new double[n];
            respns[0] = 1.0;    // lag 0
            respns[1] = 0.5;    // lag +1
            respns[2] = 0.25;   // lag -1, moved to the end by convlv
            Convlv c = new Convlv(n);

            // isign 1 convolves, and the result is left in c.Answer; the expected values below are
            // computed from data after the call, so data is expected to be unchanged.
            c.convlv(data, n, respns, 3, 1);

            for (ulong j = 0; j < n; j++)
            {
                // Each output adds the sample itself, half of the one before and a quarter of the
                // one after, wrapped around the 16 points; j = 0 uses data[15] and data[1].
                double expected = data[j] + 0.5 * data[(j + n - 1) % n] + 0.25 * data[(j + 1) % n];
                Assert.Equal(expected, c.Answer[j], 10);
            }
        }

        [Fact]
        public void FournTransformsTwoDimensionsAndBack()
        {
            // Two dimensions of 4 and 8 points: 32 complex values stored as 64 doubles, real and
            // imaginary parts alternating.
            ulong[] nn = { 4, 8 };
            double[] data = new double[64];
            double[] original = new double[64];
            for (int i = 0; i < 64; i++)
                original[i] = data[i] = Math.Sin(i * 1.3) + (i % 2 == 0 ? 1.0 : 0.0);
            Fourn f = new Fourn();

            f.fourn(data, nn, 2, 1);
            // Real parts sit at the even indices.
            double sumRe = 0.0;
            for (int i = 0; i < 64; i += 2)
                sumRe += original[i];
            Assert.Equal(sumRe, data[0], 10);   // the zero frequency is the plain sum

            // The inverse returns the input times the 32 points.
            f.fourn(data, nn, 2, -1);
            for (int i = 0; i < 64; i++)
                Assert.Equal(original[i], data[i] / 32, 10);
        }

        #endregion

        #region Fitting

        /// <summary>
        /// The model y = a0*exp(-x/a1) + a2 as Quantification hands it to mrqmin: the derivatives
        /// by the parameters first, the value last.
        /// </summary>
        private static double[] Exponential(double x, double[] a)
        {
            // The derivatives by a0, a1 and a2 are e, a0 * x / a1^2 * e and 1.
            double e = Math.Exp(-x / a[1]);
            return new double[] { e, a[0] * x / (a[1] * a[1]) * e, 1.0, a[0] * e + a[2] };
        }

        /// <summary>
        /// Twenty noise-free points at x = 0, 0.5, ..., 9.5 from a0 = 5, a1 = 2, a2 = 1, each with
        /// sigma 1, so a fit can bring chi-square close to 0.
        /// </summary>
        private static double[] ExponentialData(out double[] x, out double[] sig)
        {
            x = new double[20];
            sig = new double[20];
            double[] y = new double[20];
            for (int i = 0; i < 20; i++)
            {
                x[i] = 0.5 * i;
                sig[i] = 1.0;
                y[i] = 5.0 * Math.Exp(-x[i] / 2.0) + 1.0;
            }
            return y;
        }

        [Fact]
        public void MrqminFitsAnExponentialAsQuantificationCallsIt()
        {
            double[] x, sig;
            double[] y = ExponentialData(out x, out sig);
            double[] a = { 3.0, 1.0, 0.0 };
            bool[] ia = { true, true, true };
            Mrqmin fitter = new Mrqmin(3);

            // Lambda -1 starts the fit; after 100 steps, Lambda 0 asks for one last call at the
            // solution.
            fitter.Lambda = -1;
            for (int m = 0; m < 100; m++)
                fitter.mrqmin(x, y, sig, 20, a, ia, 3, Exponential);
            fitter.Lambda = 0;
            fitter.mrqmin(x, y, sig, 20, a, ia, 3, Exponential);

            Assert.Equal(5.0, a[0], 6);
            Assert.Equal(2.0, a[1], 6);
            Assert.Equal(1.0, a[2], 6);
            Assert.True(fitter.Chi2 < 1e-10);
        }

        [Fact]
        public void MrqminKeepsFixedParametersAndNeverRaisesChi2()
        {
            double[] x, sig;
            double[] y = ExponentialData(out x, out sig);
            double[] a = { 1.0, 5.0, 1.0 };
            // ia false keeps a2 fixed at its true value 1, while a0 and a1 start far off.
            bool[] ia = { true, true, false };
            Mrqmin fitter = new Mrqmin(3);

            fitter.Lambda = -1;
            fitter.mrqmin(x, y, sig, 20, a, ia, 3, Exponential);
            double previous = fitter.Chi2;
            for (int m = 0; m < 60; m++)
            {
                fitter.mrqmin(x, y, sig, 20, a, ia, 3, Exponential);
                // Every step, accepted or not, must leave chi-square no higher than before.
                Assert.True(fitter.Chi2 <= previous);
                previous = fitter.Chi2;
            }

            // Exact equality: the fixed parameter is never touched.
            Assert.Equal(1.0, a[2]);
            Assert.Equal(5.0, a[0], 6);
            Assert.Equal(2.0, a[1], 6);
        }

        [Fact]
        public void SvdfitRecoversAPolynomialAndDropsADegenerateBasisFunction()
        {
            double[] x = new double[10], y = new double[10], sig = new double[10];
            for (int i = 0; i < 10; i++)
            {
                x[i] = i;
                y[i] = 2.0 - 3.0 * i + 0.5 * i * i;
                sig[i] = 1.0;
            }
            double[] a = new double[3];
            Svdfit fit = new Svdfit();
            // The basis 1, t, t^2 fits the exact parabola 2 - 3t + 0.5t^2; the three new arrays
            // are the matrices and the vector of the decomposition.
            fit.svdfit(x, y, sig, 10, a, 3, new double[10, 3], new double[3, 3], new double[3],
                t => new double[] { 1.0, t, t * t });

            Assert.Equal(2.0, a[0], 8);
            Assert.Equal(-3.0, a[1], 8);
            Assert.Equal(0.5, a[2], 8);
            Assert.True(fit.Chi2 < 1e-12);

            // The same basis function twice: its zero singular value is dropped, and the
            // smallest-norm solution splits the slope evenly.
            for (int i = 0; i < 10; i++)
                y[i] = 2.0 + 4.0 * i;
            fit.svdfit(x, y, sig, 10, a, 3, new double[10, 3], new double[3, 3], new double[3],
                t => new double[] { 1.0, t, t });

            // y = 2 + 4t with t twice: any a1 + a2 = 4 fits, the constant stays 2, and the
            // smallest-norm choice is 2 and 2.
            Assert.Equal(2.0, a[0], 8);
            Assert.Equal(2.0, a[1], 8);
            Assert.Equal(2.0, a[2], 8);
        }

        #endregion

        #region Special functions

        [Fact]
        public void GammaBetaAndErrorFunctionsMatchKnownValues()
        {
            // gammln(5) is the log of 4! = 24.
            Assert.Equal(Math.Log(24.0), new Gammln().gammln(5.0), 9);

            Gser gser = new Gser();
            // The incomplete gamma P(1, 1) is 1 - e^-1.
            gser.gser(1.0, 1.0);
            Assert.Equal(1.0 - Math.Exp(-1.0), gser.Gamser, 6);

            // I_x(2,3) = sum of binomial terms; 0.2 uses the direct fraction, 0.5 the symmetry.
            Betai betai = new Betai();
            // I_x(2, 3) = 6x^2(1-x)^2 + 4x^3(1-x) + x^4: at 0.2 that is 0.1536 + 0.0256 + 0.0016 =
            // 0.1808, at 0.5 it is 11/16 = 0.6875.
            Assert.Equal(0.1808, betai.betai(2.0, 3.0, 0.2), 6);
            Assert.Equal(0.6875, betai.betai(2.0, 3.0, 0.5), 6);
            Assert.Equal(1.0, betai.betai(2.0, 3.0, 1.0), 12);

            Erfcc erfcc = new Erfcc();
            // erfc(-x) = 2 - erfc(x), so the second value is 2 - 0.4795001222.
            Assert.Equal(0.4795001222, erfcc.erfcc(0.5), 7);
            Assert.Equal(1.5204998778, erfcc.erfcc(-0.5), 7);
        }

        [Fact]
        public void BessjyAndSphbesMatchKnownValuesInBothRanges()
        {
            Bessjy b = new Bessjy();
            b.bessjy(1.0, 0.0);   // x below 2: Temme's series
            // J0(1), Y0(1), and J0'(1) = -J1(1).
            Assert.Equal(0.7651976866, b.J, 8);
            Assert.Equal(0.0882569642, b.Y, 8);
            Assert.Equal(-0.4400505857, b.JDerivative, 8);

            b.bessjy(5.0, 0.0);   // x from 2: Steed's continued fraction
            Assert.Equal(-0.1775967713, b.J, 8);
            Assert.Equal(-0.3085176252, b.Y, 8);

            // j_2 and y_2 need recurrence over three orders; sphbes holds sqrt(pi/2) to 8 digits.
            Sphbes s = new Sphbes();
            s.sphbes(2, 1.0);
            // The closed forms at x = 1: j2 = 3 sin 1 - sin 1 - 3 cos 1 and y2 = -3 cos 1 + cos 1
            // - 3 sin 1.
            Assert.Equal(3 * Math.Sin(1.0) - Math.Sin(1.0) - 3 * Math.Cos(1.0), s.j, 1e-7);
            Assert.Equal(-3 * Math.Cos(1.0) + Math.Cos(1.0) - 3 * Math.Sin(1.0), s.y, 1e-6);
        }

        [Fact]
        public void HypserSumsTheHypergeometricSeriesInComplexArithmetic()
        {
            // 2F1(1,1;2;z) = -ln(1-z)/z
            Complex one = new Complex(1.0, 0.0);
            Hypser h = new Hypser();
            h.hypser(one, one, new Complex(2.0, 0.0), new Complex(0.5, 0.0));
            // -ln(0.5) / 0.5 = 2 ln 2.
            Assert.Equal(2.0 * Math.Log(2.0), h.Series.Real, 12);
            Assert.Equal(0.0, h.Series.Imaginary, 12);

            // At z = i/2 the result is -ln(1 - i/2) / (i/2).
            h.hypser(one, one, new Complex(2.0, 0.0), new Complex(0.0, 0.5));
            // -ln(w) / (i/2) = 2i ln(w), so with ln(w) = lnRe + i lnIm the real part is -2 lnIm
            // and the imaginary part 2 lnRe; for w = 1 - i/2, lnRe = ln|w| = 0.5 ln 1.25.
            double lnRe = 0.5 * Math.Log(1.25), lnIm = Math.Atan2(-0.5, 1.0);
            Assert.Equal(-2.0 * lnIm, h.Series.Real, 12);
            Assert.Equal(2.0 * lnRe, h.Series.Imaginary, 12);
        }

        #endregion

        #region Integration, minimization, differential equations

        [Fact]
        public void QtrapIntegratesSine()
        {
            // The integral of sin over 0..pi is 2.
            Assert.Equal(2.0, new Qtrap().qtrap(Math.Sin, 0.0, Math.PI), 4);
        }

        [Fact]
        public void FrprmnFindsTheMinimumOfAQuadraticThroughLinmin()
        {
            double[] p = { 0.0, 0.0 };
            Frprmn f = new Frprmn();
            // The function is lowest, 0, at (1, -2); the second lambda gives its gradient, and
            // 1e-10 is the tolerance.
            f.frprmn(p, 2, 1e-10,
                q => (q[0] - 1) * (q[0] - 1) + 2 * (q[1] + 2) * (q[1] + 2),
                q => new double[] { 2 * (q[0] - 1), 4 * (q[1] + 2) });

            Assert.Equal(1.0, p[0], 4);
            Assert.Equal(-2.0, p[1], 4);
            Assert.True(f.MinimumValue < 1e-8);
        }

        [Fact]
        public void BsstepSolvesExponentialDecayByMidpointAndExtrapolation()
        {
            double[] y = { 1.0 };
            Bsstep b = new Bsstep();
            b.X = 0.0;
            // y' = -y from y(0) = 1: the state, its derivative -1 at the start, one equation, a
            // trial step 0.5, accuracy 1e-10 and an error scale of 1.
            b.bsstep(y, new double[] { -1.0 }, 1, 0.5, 1e-10, new double[] { 1.0 },
                (x, v) => new double[] { -v[0] });

            Assert.True(b.Hdid > 0.0);
            // X starts at 0 and advances by the step taken, so after one call X equals Hdid and y
            // must be exp(-Hdid).
            Assert.Equal(b.Hdid, b.X, 12);
            Assert.Equal(Math.Exp(-b.Hdid), y[0], 9);
        }

        [Fact]
        public void MgfasSolvesTheNonlinearPoissonProblem()
        {
            // Laplacian(u) + u^2 = f with u = sin(pi x) sin(pi y), zero on the boundary.
            const int n = 33;
            double h = 1.0 / (n - 1);
            double[,] u = new double[n, n];
            double[,] exact = new double[n, n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    exact[i, j] = Math.Sin(Math.PI * i * h) * Math.Sin(Math.PI * j * h);
                    // The Laplacian of sin(pi x) sin(pi y) is -2 pi^2 times itself, so u first
                    // holds the right side f = -2 pi^2 u + u^2; mgfas overwrites it with the
                    // solution.
                    u[i, j] = -2 * Math.PI * Math.PI * exact[i, j] + exact[i, j] * exact[i, j];
                }

            // n = 33 gives n - 1 = 32, a power of two; 2 is the cycle count passed in.
            new Mgfas().mgfas(u, n, 2);

            // The tolerance 2e-3 leaves room for the discretisation error of the 1/32 grid.
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    Assert.True(Math.Abs(u[i, j] - exact[i, j]) < 2e-3);
        }

        #endregion

        #region Sorting, random numbers, bit algorithms

        [Fact]
        public void SortHpsortAndSort3OrderTheSameValues()
        {
            Ran2 r = new Ran2();
            // A negative Idum seeds ran2; 40 draws of values 0 to 29 must contain ties.
            r.Idum = -7;
            double[] values = new double[40];
            for (int i = 0; i < 40; i++)
                values[i] = Math.Floor(r.ran2() * 30);   // with ties
            // Array.Sort gives the expected order for all three sorts.
            double[] expected = (double[])values.Clone();
            Array.Sort(expected);

            double[] a = (double[])values.Clone();
            new Sort().sort(40, a);
            Assert.Equal(expected, a);

            double[] b = (double[])values.Clone();
            new Hpsort().hpsort(40, b);
            Assert.Equal(expected, b);

            // Sort3 goes through indexx and carries two companion arrays along.
            double[] c = (double[])values.Clone();
            double[] twice = new double[40], negated = new double[40];
            for (int i = 0; i < 40; i++)
            {
                twice[i] = 2 * c[i];
                negated[i] = -c[i];
            }
            // Each companion value must end up beside the value it was made from.
            new Sort3().sort3(40, c, twice, negated);
            Assert.Equal(expected, c);
            for (int i = 0; i < 40; i++)
            {
                Assert.Equal(2 * c[i], twice[i]);
                Assert.Equal(-c[i], negated[i]);
            }
        }

        [Fact]
        public void Ran2IsInRangeAndReproducibleWhenReseeded()
        {
            Ran2 r = new Ran2();
            r.Idum = -17;
            double[] first = new double[200];
            for (int i = 0; i < 200; i++)
            {
                first[i] = r.ran2();
                // Values lie strictly inside (0, 1), never 0 or 1.
                Assert.True(first[i] > 0.0 && first[i] < 1.0);
            }

            // A negative Idum restarts the generator, as FormUniformRandomSampling relies on.
            r.Idum = -17;
            // The second run from -17 repeats the first 200 values exactly.
            for (int i = 0; i < 200; i++)
                Assert.Equal(first[i], r.ran2());

            r.Idum = -18;
            // Another seed gives another first value.
            Assert.NotEqual(first[0], r.ran2());
        }

        [Fact]
        public void Ran1DrivesRanptAndBnldevReproduciblyPerSeed()
        {
            // Points must fall in x from -1 to 1 and y from 2 to 5, both ends excluded.
            double[] regn = { -1.0, 2.0, 1.0, 5.0 };   // lower bounds, then upper bounds
            Ranpt p1 = new Ranpt(-3), p2 = new Ranpt(-3), p3 = new Ranpt(-4);
            double[] a = new double[2], b = new double[2], c = new double[2];
            for (int i = 0; i < 100; i++)
            {
                p1.ranpt(a, regn, 2);
                p2.ranpt(b, regn, 2);
                p3.ranpt(c, regn, 2);
                // Two generators with the same seed give the same points; the third, seeded with
                // -4, ends elsewhere.
                Assert.Equal(a, b);
                Assert.True(a[0] > -1.0 && a[0] < 1.0 && a[1] > 2.0 && a[1] < 5.0);
            }
            Assert.NotEqual(a, c);

            // Binomial deviates by rejection (n >= 25, mean above 1) average n*p.
            Bnldev bnl = new Bnldev(-5);
            double sum = 0.0;
            for (int i = 0; i < 4000; i++)
                sum += bnl.bnldev(0.3, 50);
            // n = 50, p = 0.3 has mean 15 and standard deviation about 3.24, so the mean of 4000
            // deviates spreads by about 0.05, and 14.8..15.2 allows about four of those.
            Assert.InRange(sum / 4000, 14.8, 15.2);
        }

        [Fact]
        public void IcrcGivesTheCcittChecksum()
        {
            char[] text = "123456789".ToCharArray();
            Icrc crc = new Icrc();
            // Only the fourth argument differs between the two calls.
            Assert.Equal(0x31C3, crc.icrc(0, text, 9, 0, 1));     // initial value 0
            Assert.Equal(0x29B1, crc.icrc(0, text, 9, 255, 1));   // initial value 0xFFFF
        }

        [Fact]
        public void MpmulMultipliesBase256NumbersByFft()
        {
            char[] w = new char[3];
            // Digits are base 256, most significant first: u = 0xFFFF has n = 2 digits, v = 255
            // has m = 1, and the product fills n + m = 3 digits of w.
            new Mpmul().mpmul(w, new char[] { (char)255, (char)255 }, new char[] { (char)255 }, 2, 1);
            // 65535 * 255 = 0xFEFF01
            Assert.Equal(new char[] { (char)0xFE, (char)0xFF, (char)0x01 }, w);
        }

        #endregion

        #region Failures and limits of FFT from a file, integration, multigrid, Gray code and CRC

        /// <summary>
        /// Closes the next dialog that opens, as a click on its OK button does.
        /// </summary>
        private static System.Windows.Forms.Timer CloseNextDialog()
        {
            // A WinForms timer ticks through the message loop, which a modal dialog keeps running,
            // so the tick reaches the dialog while the routine waits on it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Visible)
                    {
                        timer.Stop();
                        // Setting DialogResult on a modal form closes it; the timer stops first,
                        // so it acts on one dialog only.
                        form.DialogResult = System.Windows.Forms.DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void FourhdReadsASingleDigitAtTheEndOfTheFile()
        {
            // Both files are temporary and are deleted in finally, whatever the outcome.
            string input = System.IO.Path.GetTempFileName(), output = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllText(input, "1 2 3 4");   // 1+2i and 3+4i, nothing after the 4
                // One dimension of 2 complex points; the result is read back from output as one
                // number per line.
                new Fourhd().fourhd(input, new UInt64[] { 2 }, 1, output);

                // x0 + x1 = 4+6i, x0 - x1 = -2-2i
                double[] result = Array.ConvertAll(System.IO.File.ReadAllLines(output), line => double.Parse(line));
                Assert.Equal(new double[] { 4.0, 6.0, -2.0, -2.0 }, result);
            }
            finally
            {
                System.IO.File.Delete(input);
                System.IO.File.Delete(output);
            }
        }

        [Fact]
        public void QtrapReturnsNaNWhenTheTrapezoidsDoNotConverge()
        {
            // 1/sqrt(x) is infinite at 0, so no refinement converges (the integral is 2, not 0).
            double s;
            // using disposes the timer when the call returns, whether or not a dialog opened.
            using (CloseNextDialog())
                s = new Qtrap().qtrap(x => 1.0 / Math.Sqrt(x), 0.0, 1.0);
            Assert.True(double.IsNaN(s));
        }

        [Fact]
        public void MgfasThrowsWhenNMinusOneIsNoPowerOfTwo()
        {
            // n = 10 gives n - 1 = 9, no power of two.
            double[,] u = new double[10, 10];
            using (CloseNextDialog())
                Assert.Throws<ArgumentException>(() => new Mgfas().mgfas(u, 10, 2));
        }

        [Fact]
        public void IgrayInvertsTheGrayCodeOfAValueAbove32Bits()
        {
            Igray g = new Igray();
            // Bit 32 is set, so the round trip holds only if both directions work beyond 32 bits.
            UInt64 n = (1UL << 32) + 5;
            Assert.Equal(n, g.igray(g.igray(n, 1), -1));
        }

        [Fact]
        public void IcrcOfMoreThan65535CharsEqualsTheCrcCarriedOverTwoParts()
        {
            char[] text = new char[70000], head = new char[40000], tail = new char[30000];
            for (int i = 0; i < text.Length; i++)
                text[i] = (char)('a' + i % 26);
            Array.Copy(text, head, 40000);
            Array.Copy(text, 40000, tail, 0, 30000);
            Icrc crc = new Icrc();
            // The head's CRC goes in as the first argument, with -1 as the fourth, carrying it on
            // over the tail; the whole text must give this value.
            ushort expected = crc.icrc(crc.icrc(0, head, 40000, 0, 1), tail, 30000, -1, 1);

            // A 16-bit counter never reaches 70000, so the call must end within the time.
            System.Threading.Tasks.Task<ushort> whole = System.Threading.Tasks.Task.Run(() => crc.icrc(0, text, 70000, 0, 1));
            // The call runs on a task so a call that never ends fails the test after 30 s instead
            // of blocking it.
            Assert.True(whole.Wait(TimeSpan.FromSeconds(30)), "icrc did not finish");
            Assert.Equal(expected, whole.Result);
        }

        #endregion

        #region Hash, linear equations and sorting at their edges

        [Fact]
        public void PsdesGivesThePublishedThirtyTwoBitHash()
        {
            Psdes p = new Psdes();
            // psdes hashes the two words in place; both are read back after the call.
            p.Lword = 1;
            p.Rword = 1;
            p.psdes();
            Assert.Equal(0x604D1DCEUL, p.Lword);
            Assert.Equal(0x509C0C23UL, p.Rword);
        }

        [Fact]
        public void GaussjRefusesASingularMatrix()
        {
            // The second row is twice the first, so the matrix has no inverse.
            double[,] a = { { 1.0, 2.0 }, { 2.0, 4.0 } };
            double[,] b = { { 1.0 }, { 2.0 } };
            Assert.Throws<ArithmeticException>(
                () => new PeldaRa.SolutionOfLinearAlgebraicEquations.Gaussj().gaussj(a, 2, b, 1));
        }

        [Fact]
        public void SortAndSort3AcceptAnEmptyArray()
        {
            // No assertion: the test passes when neither call throws on length 0.
            new Sort().sort(0, new double[0]);
            new Sort3().sort3(0, new double[0], new double[0], new double[0]);
        }

        #endregion
    }
}
