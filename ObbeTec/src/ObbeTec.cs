/*
 * Finds bright objects in each image. The chosen colour channel is smoothed and its gradient
 * computed, the brightest pixel of each square section becomes a peak, and a plane falling from
 * 255 to 0 floods outward from those peaks. Each pixel joins a neighbouring object whose stop
 * level it reaches. Objects whose shared border is high enough compared with the higher peak are
 * then chained together, numbered from 1, measured, and accepted or rejected against the limits in
 * Options. Run fills the results list that SaveConsoleResult later writes, so Run must come first,
 * and all progress and counts go through the static Options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObbeTec
{
    /// <summary>
    /// Análise VALRIDOR: acha os objetos claros de cada imagem por inundação de um plano descendente
    /// a partir dos máximos de cada setor e une os objetos vizinhos conforme o BackEdit.
    /// Todos os parâmetros são lidos de Options no momento da análise.
    /// </summary>
    public class ObbeTec
    {
        /// <summary>
        /// Resultado de uma imagem: seus pixels, o número do objeto final de cada pixel (0 fora de
        /// objetos) e os objetos finais, objs[g - 1] sendo o objeto de group g.
        /// </summary>
        class TImageResult
        {
            public String fileName;
            public int width, height;
            /// <summary>
            /// argb holds one packed 32-bit pixel per entry in row-major order (index y * width +
            /// x); group has the same layout and is 0 for pixels outside every object.
            /// </summary>
            public int[] argb, group;
            public List<TMaxInfo> objs = new List<TMaxInfo>();
        }

        /// <summary>
        /// These are compared with the lowercased extension, so files such as .PNG are also picked
        /// up when a folder is scanned.
        /// </summary>
        static readonly String[] imageExtensions = { ".tif", ".tiff", ".png", ".bmp", ".jpg" };

        /// <summary>
        /// Number of progress steps per image; Step divides the bar into images * steps equal
        /// parts.
        /// </summary>
        const int steps = 7;

        /// <summary>
        /// Run fills this list and SaveConsoleResult reads it; it is cleared at each Run, so
        /// results never pile up across runs.
        /// </summary>
        List<TImageResult> results = new List<TImageResult>();

        /// <summary>
        /// Cria a análise e, se run for verdadeiro, analisa já as imagens indicadas em Options.
        /// </summary>
        public ObbeTec(bool run)
        {
            if (run) Run();
        }

        /// <summary>
        /// Analisa a imagem Options.fileName em Options.pathName ou, sem fileName, cada imagem
        /// dessa pasta. O progresso vai para Options.status, progressBar e numberObj.
        /// </summary>
        public void Run()
        {
            // The counters are reset before any file is read, so numberObj ends as the total of
            // valid objects over all images of this run.
            results.Clear();
            Options.numberObj = 0;
            Options.progressBar = 0;
            List<String> files = new List<String>();
            // A named file takes precedence over the folder scan; a scanned folder is taken in
            // ordinal name order, so results come out in a fixed order.
            if (Options.fileName != "")
                files.Add(Path.Combine(Options.pathName, Options.fileName));
            else if (Directory.Exists(Options.pathName))
                files.AddRange(Directory.GetFiles(Options.pathName)
                    .Where(f => imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                    .OrderBy(f => f, StringComparer.Ordinal));
            // Drops a named file that does not exist; with nothing left, the loop is skipped and
            // the status set at the end follows this one.
            files.RemoveAll(f => !File.Exists(f));
            if (files.Count == 0)
                Options.status = "No image found in " + Options.pathName;

            for (int i = 0; i < files.Count; i++)
            {
                TImageResult r = Analyse(files[i], i, files.Count);
                results.Add(r);
                // Only accepted objects count toward the total; rejected ones stay in r.objs with
                // valid false.
                int valid = r.objs.Count(o => o.valid);
                Options.numberObj += valid;
                Options.status = Path.GetFileName(files[i]) + ": " + valid + " objects";
            }
            Options.progressBar = 100;
            Options.status = "VALRIDOR found " + Options.numberObj + " objects";
        }

        void Step(String file, String message, int image, int images, int step)
        {
            Options.status = Path.GetFileName(file) + ": " + message;
            // Overall percentage across all images: image index 1 of 2 at step 3 gives 100 * (1 *
            // 7 + 3) / 14 = 71.
            Options.progressBar = 100 * (image * steps + step) / (images * steps);
        }

        /// <summary>
        /// Valor em coordenadas fora da imagem tomado da borda mais próxima.
        /// </summary>
        static int At(int[] a, int w, int h, int x, int y)
        {
            // Clamps each coordinate into the image, so x = -1 reads column 0 and y = h reads the
            // last row; this lets filters and derivatives run on border pixels without special
            // cases.
            return a[Math.Min(Math.Max(y, 0), h - 1) * w + Math.Min(Math.Max(x, 0), w - 1)];
        }

        /// <summary>
        /// Derivada central na direção (dx, dy), em 3 pixels ou em 5 com gradient5CB.
        /// </summary>
        static double Diff(int[] a, int w, int h, int x, int y, int dx, int dy)
        {
            // d spans two pixels. The plain form halves it, while the five-point form weights it
            // by 8, corrects with the pixels two steps away and divides by 12. For values 10, 20,
            // 30, 40, 50 centred on 30, both give 10: 20 / 2 and (160 - 50 + 10) / 12.
            double d = At(a, w, h, x + dx, y + dy) - At(a, w, h, x - dx, y - dy);
            if (!Options.gradient5CB) return d / 2;
            return (8 * d - At(a, w, h, x + 2 * dx, y + 2 * dy) + At(a, w, h, x - 2 * dx, y - 2 * dy)) / 12;
        }

        static int StopLevel(int maxAmplitude)
        {
            // A truncated integer percentage of a peak: a peak of 200 at 35 percent gives 70.
            // Pixels below it cannot join that peak's object, and step 4 counts the pixels that
            // reach it.
            return maxAmplitude * Options.amplitudePercentageEdit / 100;
        }

        TImageResult Analyse(String file, int image, int images)
        {
            TImageResult r = new TImageResult();
            r.fileName = file;
            // The bitmap is read as 32-bit ARGB while locked and copied out, then disposed; every
            // later step works only on r.argb.
            using (Bitmap bmp = new Bitmap(file))
            {
                int w = r.width = bmp.Width, h = r.height = bmp.Height;
                r.argb = new int[w * h];
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(data.Scan0, r.argb, 0, r.argb.Length);
                bmp.UnlockBits(data);
            }
            int width = r.width, height = r.height, n = r.argb.Length;

            // 1. amplitude of the chosen channel
            Step(file, "amplitude of channel " + Options.channelTypeRG, image, images, 0);
            int[] amp = new int[n];
            for (int p = 0; p < n; p++)
            {
                // Channels are unpacked from the ARGB word; alpha is ignored.
                int red = (r.argb[p] >> 16) & 255, green = (r.argb[p] >> 8) & 255, blue = r.argb[p] & 255;
                // 1 selects luminance with the usual 0.299/0.587/0.114 weights, 3 green, 4 blue,
                // and any other value red. Every result stays within 0 to 255, which the 256 flood
                // buckets of step 5 rely on.
                switch (Options.channelTypeRG)
                {
                    case 1: amp[p] = (red * 299 + green * 587 + blue * 114) / 1000; break;
                    case 3: amp[p] = green; break;
                    case 4: amp[p] = blue; break;
                    default: amp[p] = red; break;
                }
            }

            // 2. noise removal and directional mean
            Step(file, "filters", image, images, 1);
            // A 3x3 box mean in which border pixels average only the neighbours inside the image;
            // a corner, for example, uses 4 values.
            if (Options.gradientPreProcessing)
            {
                int[] mean = new int[n];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int sum = 0, count = 0;
                        for (int j = Math.Max(y - 1, 0); j <= Math.Min(y + 1, height - 1); j++)
                            for (int i = Math.Max(x - 1, 0); i <= Math.Min(x + 1, width - 1); i++)
                            {
                                sum += amp[j * width + i];
                                count++;
                            }
                        // The mean is rounded to nearest: a sum of 10 over 4 values gives (10 + 2)
                        // / 4 = 3.
                        mean[y * width + x] = (sum + count / 2) / count;
                    }
                amp = mean;
            }
            if (Options.meanFilterCB)
            {
                // Results go to a copy while reads stay on amp, so each pixel is filtered from
                // unfiltered neighbours whatever the scan order.
                int[] mean = (int[])amp.Clone();
                // Horizontal, vertical and the two diagonal lines through the pixel. The line
                // whose three values vary least wins, and the pixel becomes their rounded mean; on
                // a tie the earlier line is kept.
                int[,] lines = { { 1, 0 }, { 0, 1 }, { 1, 1 }, { 1, -1 } };
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        // With the mask on, only pixels whose RGB is zero are filtered; all others
                        // keep their value.
                        if (Options.useBlackMaskCB && (r.argb[y * width + x] & 0xFFFFFF) != 0) continue;
                        int least = int.MaxValue;
                        for (int l = 0; l < 4; l++)
                        {
                            int a = At(amp, width, height, x - lines[l, 0], y - lines[l, 1]);
                            int b = amp[y * width + x];
                            int c = At(amp, width, height, x + lines[l, 0], y + lines[l, 1]);
                            int variation = Math.Max(a, Math.Max(b, c)) - Math.Min(a, Math.Min(b, c));
                            if (variation < least)
                            {
                                least = variation;
                                mean[y * width + x] = (a + b + c + 1) / 3;
                            }
                        }
                    }
                amp = mean;
            }

            // 3. gradient magnitude
            Step(file, "gradient", image, images, 2);
            int[] grad = new int[n];
            for (int p = 0; p < n; p++)
            {
                double gx = Diff(amp, width, height, p % width, p / width, 1, 0);
                double gy = Diff(amp, width, height, p % width, p / width, 0, 1);
                // Rounded Euclidean magnitude of the two derivatives. With gradFilterCB,
                // floodingStopCondEdit is subtracted and negative results clamp to 0: 12 with 5
                // gives 7, and 3 with 5 gives 0.
                grad[p] = (int)Math.Round(Math.Sqrt(gx * gx + gy * gy));
                if (Options.gradFilterCB) grad[p] = Math.Max(0, grad[p] - Options.floodingStopCondEdit);
            }

            // 4. sectioning: the brightest pixel of each square is a peak
            int size = Math.Max(1, Options.SectioningTreshEdit);
            List<TMaxInfo> peaks = new List<TMaxInfo>();
            for (int sy = 0; sy < height; sy += size)
                for (int sx = 0; sx < width; sx += size)
                {
                    // Each section yields at most one peak, its first brightest pixel in row-major
                    // order, because only a strictly greater value replaces it.
                    TMaxInfo peak = new TMaxInfo();
                    int ey = Math.Min(sy + size, height), ex = Math.Min(sx + size, width);
                    for (int y = sy; y < ey; y++)
                        for (int x = sx; x < ex; x++)
                            if (amp[y * width + x] > peak.maxAmplitude)
                            {
                                peak.maxAmplitude = amp[y * width + x];
                                peak.col = x;
                                peak.lin = y;
                            }
                    // A section whose maximum is 0 gives no peak, which keeps every seed above
                    // level 0.
                    if (peak.maxAmplitude <= 0) continue;
                    peak.threshold = StopLevel(peak.maxAmplitude);
                    // The peak is kept only if at least minRangeAPEdit pixels of its section reach
                    // its stop level, so a lone bright dot in a dark section can be dropped.
                    int inRange = 0;
                    for (int y = sy; y < ey; y++)
                        for (int x = sx; x < ex; x++)
                            if (amp[y * width + x] >= peak.threshold) inRange++;
                    if (inRange >= Options.minRangeAPEdit) peaks.Add(peak);
                }
            // Step 5 reorders the peaks with a stable descending sort by amplitude, so this sort
            // only affects the order of peaks with equal amplitude.
            if (Options.SortMaxInfo) peaks.Sort(new ReverseComparer());
            Step(file, "sectioning, " + peaks.Count + " peaks", image, images, 3);

            // 5. flooding by a falling plane, from the highest amplitude down
            int[] label = Enumerable.Repeat(-1, n).ToArray();
            // queued marks pixels waiting in a bucket so that none is enqueued twice; label holds
            // each pixel's object index, or -1 for none.
            bool[] queued = new bool[n];
            // One queue per amplitude from 0 to 255; the loop below drains the queue of the
            // current level before the level falls.
            Queue<TPairXY>[] flood = new Queue<TPairXY>[256];
            for (int v = 0; v < 256; v++) flood[v] = new Queue<TPairXY>();
            List<TMergeObj> objects = new List<TMergeObj>();
            // Seeds are taken in falling amplitude and matched against the falling level.
            List<TMaxInfo> seeds = peaks.OrderByDescending(m => m.maxAmplitude).ToList();
            int level = 255, nextSeed = 0;

            // Yields up to eight neighbours inside the image, as pixel indices.
            IEnumerable<int> Around(int p)
            {
                int x = p % width, y = p / width;
                for (int j = Math.Max(y - 1, 0); j <= Math.Min(y + 1, height - 1); j++)
                    for (int i = Math.Max(x - 1, 0); i <= Math.Min(x + 1, width - 1); i++)
                        if (i != x || j != y) yield return j * width + i;
            }

            // Labels p. For each neighbour that belongs to another object, it records or raises
            // the border between the two; unlabelled neighbours are queued.
            void Join(int p, int obj)
            {
                label[p] = obj;
                foreach (int q in Around(p))
                {
                    if (label[q] >= 0 && label[q] != obj)
                    {
                        // the two objects meet here: keep the highest level of their border
                        int meet = Math.Min(amp[p], amp[q]);
                        // The border is stored in both directions so that each object lists every
                        // neighbour; step 6 keeps only the copy whose otherObj exceeds the owner's
                        // index.
                        foreach (int[] pair in new[] { new[] { obj, label[q] }, new[] { label[q], obj } })
                        {
                            TObjBorder border = objects[pair[0]].objs.Find(b => b.otherObj == pair[1]);
                            if (border == null)
                                objects[pair[0]].objs.Add(new TObjBorder { otherObj = pair[1], maxIntensity = meet });
                            else
                                border.maxIntensity = Math.Max(border.maxIntensity, meet);
                        }
                    }
                    else if (label[q] < 0 && !queued[q])
                    {
                        queued[q] = true;
                        // A neighbour brighter than the current level goes into the current
                        // bucket, so it is handled before the level drops: at level 120, a pixel
                        // of 150 lands in bucket 120.
                        flood[Math.Min(amp[q], level)].Enqueue(new TPairXY { X = q % width, Y = q / width, value = amp[q] });
                    }
                }
            }

            // At each level, queued pixels are processed before seeds, so an object already
            // growing at this level can take in a peak before that peak starts its own object.
            for (; level >= 0; level--)
                while (true)
                {
                    if (flood[level].Count > 0)
                    {
                        // a pixel joins the touching object of its highest neighbour whose stop
                        // level it reaches
                        TPairXY pixel = flood[level].Dequeue();
                        int p = pixel.Y * width + pixel.X, best = -1;
                        // A pixel refused here stays unlabelled and unqueued, so a later Join from
                        // another neighbour can queue it again.
                        queued[p] = false;
                        if (label[p] >= 0) continue;
                        // The winner is the brightest neighbour among objects whose threshold the
                        // pixel reaches; if none qualifies, the pixel stays outside all objects.
                        foreach (int q in Around(p))
                            if (label[q] >= 0 && pixel.value >= objects[label[q]].thisObj.threshold
                                && (best < 0 || amp[q] > amp[best]))
                                best = q;
                        if (best >= 0) Join(p, label[best]);
                    }
                    else if (nextSeed < seeds.Count && seeds[nextSeed].maxAmplitude == level)
                    {
                        // a peak that no object has reached yet starts an object
                        TMaxInfo peak = seeds[nextSeed++];
                        int p = peak.lin * width + peak.col;
                        // A peak already flooded by a higher object starts nothing, and continue
                        // stays at the same level.
                        if (label[p] >= 0) continue;
                        // next and previous set to -1 mean the object stands alone; step 6 links
                        // merged objects through them.
                        objects.Add(new TMergeObj { objs = new List<TObjBorder>(), thisObj = peak, next = -1, previous = -1 });
                        Join(p, objects.Count - 1);
                    }
                    else break;
                }
            Step(file, "flooding, " + objects.Count + " objects", image, images, 4);

            // 6. merging: from the highest border down, two objects merge when their border is at
            // least (100 - BackEdit) percent of the higher of their peaks
            int Head(int o)
            {
                while (objects[o].previous >= 0) o = objects[o].previous;
                return o;
            }
            // Each border is listed once, from the lower index to the higher, and borders are
            // handled from the highest meeting level down.
            var borders = objects.SelectMany((o, a) => o.objs.Where(b => b.otherObj > a).Select(b => new { a, b }))
                .OrderByDescending(x => x.b.maxIntensity).ToList();
            foreach (var border in borders)
            {
                // Head follows previous links to the first object of a chain. The head always
                // holds the chain's highest peak, because the higher of two heads is the one kept.
                int keep = Head(border.a), merged = Head(border.b.otherObj);
                if (keep == merged) continue;
                if (objects[merged].thisObj.maxAmplitude > objects[keep].thisObj.maxAmplitude)
                {
                    int t = keep; keep = merged; merged = t;
                }
                // Merge rule: border * 100 >= (100 - BackEdit) * higher peak. With BackEdit 40 and
                // a peak of 200, the border must reach 120; a border of 110 keeps the objects
                // apart.
                if (border.b.maxIntensity * 100 < (100 - Options.BackEdit) * objects[keep].thisObj.maxAmplitude) continue;
                // The merged chain is appended after the last object of the kept chain, and
                // mergeMinimum records the border level that joined it.
                int tail = keep;
                while (objects[tail].next >= 0) tail = objects[tail].next;
                objects[tail].next = merged;
                objects[merged].previous = tail;
                objects[merged].mergeMinimum = border.b.maxIntensity;
            }

            // 7. final objects, numbered from 1, and their acceptance
            int[] groupOf = new int[objects.Count];
            // Only chain heads become final objects, numbered 1, 2 and so on in object order.
            // Every chain member maps to its head's number, and changed counts the members merged
            // into it.
            for (int o = 0; o < objects.Count; o++)
            {
                if (objects[o].previous >= 0) continue;
                TMaxInfo obj = objects[o].thisObj;
                r.objs.Add(obj);
                obj.group = r.objs.Count;
                obj.minAmplitude = int.MaxValue;
                for (int m = o; m >= 0; m = objects[m].next)
                {
                    groupOf[m] = obj.group;
                    if (m != o) obj.changed++;
                }
            }
            Step(file, "merging, " + r.objs.Count + " objects", image, images, 5);

            // group stays 0 for pixels that were never labelled.
            r.group = new int[n];
            long[] sumCol = new long[r.objs.Count], sumLin = new long[r.objs.Count];
            int[] strong = new int[r.objs.Count];
            for (int p = 0; p < n; p++)
            {
                if (label[p] < 0) continue;
                int g = r.group[p] = groupOf[label[p]];
                TMaxInfo obj = r.objs[g - 1];
                int x = p % width, y = p / width;
                int red = (r.argb[p] >> 16) & 255, green = (r.argb[p] >> 8) & 255, blue = r.argb[p] & 255;
                // The first pixel of an object sets its bounding box.
                if (obj.nrPxGroup++ == 0)
                {
                    obj.top = obj.bottom = y;
                    obj.left = obj.right = x;
                }
                obj.top = Math.Min(obj.top, y);
                obj.bottom = Math.Max(obj.bottom, y);
                obj.left = Math.Min(obj.left, x);
                obj.right = Math.Max(obj.right, x);
                sumCol[g - 1] += x;
                sumLin[g - 1] += y;
                obj.acumGradAmp += grad[p];
                // Pixels whose gradient reaches minGradAmpEdit count as strong for acceptance.
                if (grad[p] >= Options.minGradAmpEdit) strong[g - 1]++;
                // The peak moves to the brightest pixel of the whole merged object.
                if (amp[p] > obj.maxAmplitude)
                {
                    obj.maxAmplitude = amp[p];
                    obj.col = x;
                    obj.lin = y;
                }
                obj.minAmplitude = Math.Min(obj.minAmplitude, amp[p]);
                obj.acumAmplitude += amp[p];
                obj.red_minAmplitude_original = Math.Min(obj.red_minAmplitude_original, red);
                obj.red_maxAmplitude_original = Math.Max(obj.red_maxAmplitude_original, red);
                obj.green_minAmplitude_original = Math.Min(obj.green_minAmplitude_original, green);
                obj.green_maxAmplitude_original = Math.Max(obj.green_maxAmplitude_original, green);
                obj.blue_minAmplitude_original = Math.Min(obj.blue_minAmplitude_original, blue);
                obj.blue_maxAmplitude_original = Math.Max(obj.blue_maxAmplitude_original, blue);
                obj.redAcum_original += red;
                obj.greenAcum_original += green;
                obj.blueAcum_original += blue;
            }
            for (int g = 0; g < r.objs.Count; g++)
            {
                TMaxInfo obj = r.objs[g];
                // Every final object owns at least its seed pixel, so nrPxGroup is never 0 here;
                // means and centres are truncated.
                obj.meanAmplitude = (int)(obj.acumAmplitude / obj.nrPxGroup);
                obj.centerCol = (int)(sumCol[g] / obj.nrPxGroup);
                obj.centerLin = (int)(sumLin[g] / obj.nrPxGroup);
                // An object is accepted when its size lies within minPixelsEdit and maxPixelsEdit
                // (a maximum of 0 means no limit), its peak reaches minAmpEdit, and strong pixels
                // make up at least minPxVsGAEdit percent of it; 10 strong pixels out of 50 meet 20
                // percent.
                obj.valid = obj.nrPxGroup >= Options.minPixelsEdit
                    && (Options.maxPixelsEdit == 0 || obj.nrPxGroup <= Options.maxPixelsEdit)
                    && obj.maxAmplitude >= Options.minAmpEdit
                    && strong[g] > 0
                    && strong[g] * 100f >= Options.minPxVsGAEdit * obj.nrPxGroup;
            }
            Step(file, r.objs.Count(o => o.valid) + " of " + r.objs.Count + " objects accepted", image, images, 6);
            return r;
        }

        /// <summary>
        /// Grava em Options.pathName/Objetos a imagem marcada e a lista de picos de cada imagem e o
        /// log VALRIDOR_console.txt com as mensagens de Options.outputMsg, que também vão ao console.
        /// </summary>
        public void SaveConsoleResult()
        {
            // Output goes to an Objetos subfolder, created if absent; each image writes its base
            // name with .png and, on request, with _peaks.txt.
            String dir = Path.Combine(Options.pathName, "Objetos");
            Directory.CreateDirectory(dir);
            foreach (TImageResult r in results)
            {
                String name = Path.Combine(dir, Path.GetFileNameWithoutExtension(r.fileName));
                List<TMaxInfo> valid = r.objs.FindAll(o => o.valid);
                // Marks are drawn on a copy, so the analysed pixels stay as they were; only
                // accepted objects are marked.
                int[] px = (int[])r.argb.Clone();
                for (int p = 0; p < px.Length; p++)
                {
                    int g = r.group[p], x = p % r.width, y = p / r.width;
                    if (g == 0 || !r.objs[g - 1].valid) continue;
                    if (Options.strokeCheckBox)
                        px[p] = Color.FromArgb(g * 83 % 256, g * 157 % 256, g * 211 % 256).ToArgb();
                    // A pixel is contour when it lies on the image edge or one of its four direct
                    // neighbours is in another group. The edge tests come first and guard the
                    // neighbour reads, and the contour is written after the fill, so it covers it.
                    if (Options.showContour && (x == 0 || y == 0 || x == r.width - 1 || y == r.height - 1
                        || r.group[p - 1] != g || r.group[p + 1] != g || r.group[p - r.width] != g || r.group[p + r.width] != g))
                        px[p] = Options.contourColor.ToArgb();
                }
                // A 3x3 marker at each accepted peak is drawn last, over the fill and the contour.
                if (Options.ShowMaximum)
                    foreach (TMaxInfo obj in valid)
                        for (int y = Math.Max(obj.lin - 1, 0); y <= Math.Min(obj.lin + 1, r.height - 1); y++)
                            for (int x = Math.Max(obj.col - 1, 0); x <= Math.Min(obj.col + 1, r.width - 1); x++)
                                px[y * r.width + x] = Options.maximumColor.ToArgb();
                using (Bitmap bmp = new Bitmap(r.width, r.height, PixelFormat.Format32bppArgb))
                {
                    BitmapData data = bmp.LockBits(new Rectangle(0, 0, r.width, r.height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    Marshal.Copy(px, 0, data.Scan0, px.Length);
                    bmp.UnlockBits(data);
                    bmp.Save(name + ".png", ImageFormat.Png);
                }
                // A header line plus one tab-separated line per accepted object, so two objects
                // give three lines.
                if (Options.savePeaksList)
                    File.WriteAllLines(name + "_peaks.txt", new[] { "group\tcol\tlin\tcenterCol\tcenterLin\tnrPxGroup\tmaxAmplitude\tmeanAmplitude\tleft\ttop\tright\tbottom" }
                        .Concat(valid.Select(o => String.Join("\t", o.group, o.col, o.lin, o.centerCol, o.centerLin,
                            o.nrPxGroup, o.maxAmplitude, o.meanAmplitude, o.left, o.top, o.right, o.bottom))));
            }
            // The log is written once, after all images.
            File.WriteAllLines(Path.Combine(dir, "VALRIDOR_console.txt"), Options.outputMsg);
            foreach (String message in Options.outputMsg) Console.WriteLine(message);
        }
    }
}
