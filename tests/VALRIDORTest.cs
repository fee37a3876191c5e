using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using ObbeTec;
using Xunit;

// Options is static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALRIDOR.Tests
{
    /// <summary>
    /// Runs each test in a new folder that is both the working directory and Options.pathName,
    /// and puts every setting of Options back afterwards.
    /// </summary>
    public abstract class VALRIDORTest : IDisposable
    {
        readonly Dictionary<FieldInfo, object> saved = typeof(Options).GetFields(BindingFlags.Public | BindingFlags.Static)
            .ToDictionary(f => f, f => f.GetValue(null));
        readonly String cwd = Environment.CurrentDirectory;
        protected readonly String dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected VALRIDORTest()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            Options.pathName = dir;
        }

        public void Dispose()
        {
            foreach (var field in saved) field.Key.SetValue(null, field.Value);
            Environment.CurrentDirectory = cwd;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes an 80x60 PNG of Gaussian spots on black, their channels added up.
        /// </summary>
        protected void Image(String name, params (int x, int y, double sigma, Color color)[] spots)
        {
            using (Bitmap bmp = new Bitmap(80, 60))
            {
                for (int y = 0; y < 60; y++)
                    for (int x = 0; x < 80; x++)
                    {
                        double[] c = new double[3];
                        foreach (var s in spots)
                        {
                            double f = Math.Exp(-((x - s.x) * (x - s.x) + (y - s.y) * (y - s.y)) / (2 * s.sigma * s.sigma));
                            c[0] += f * s.color.R;
                            c[1] += f * s.color.G;
                            c[2] += f * s.color.B;
                        }
                        int[] v = c.Select(a => (int)Math.Min(255, Math.Round(a))).ToArray();
                        bmp.SetPixel(x, y, Color.FromArgb(v[0], v[1], v[2]));
                    }
                bmp.Save(Path.Combine(dir, name), ImageFormat.Png);
            }
        }

        protected void TwoSpots()
        {
            Image("two.png", (20, 30, 5, Color.FromArgb(200, 200, 200)), (60, 30, 5, Color.FromArgb(120, 120, 120)));
        }

        protected static int Main(params String[] args)
        {
            MethodInfo main = Assembly.Load("VALRIDORconsole").GetType("VALRIDOR_console.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)main.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// Applies the settings as -p does and returns the objects that a run accepts.
        /// </summary>
        protected static int Run(params String[] settings)
        {
            foreach (String setting in settings) Assert.True(Options.SetParam(setting), setting);
            new ObbeTec.ObbeTec(true);
            return Options.numberObj;
        }
    }
}
