/*
 * Holds two wiremap picture sources behind IWireMap. The small variant has private GDI+ helpers
 * for bars, lines and dots, and its picture call yields nothing. The native variant flattens the
 * test result into byte arrays: the eight pin strings and shield for each end, the pairing, the
 * pair combination and the probe name. It passes them with an unmanaged buffer to a native routine
 * that paints the pixels. It then copies that buffer into a 164 by 84, 24-bit bitmap, and frees
 * the buffer whether or not any step throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sigma.Model.Data;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;

namespace Sigma.Model.Wiremap
{
    /// <summary>
    /// Its helpers draw small wire segments, but GetWireMapBitmap always returns null.
    /// </summary>
    public class WiremapGraphicsSmall : IWireMap
    {
        /// <summary>
        /// A new array is built on each call, so a caller may change its copy without affecting
        /// others; the order is orange, green, blue, brown.
        /// </summary>
        public Color[] getColors()
        {
            return new Color[]{
                Color.Orange,
                Color.Green,
                Color.Blue,
                Color.Brown};
        }

        /// <summary>
        /// Draws a bar in the given color with a white outline and no stripes.
        /// </summary>
        private void EraseWire(int x, int y, int wirelen, Color color, Graphics g)
        {
            this.DrawWireMapSmallPerWire(x, y, wirelen, color, g, false, Color.White);
        }
        /// <summary>
        /// The ellipse is 4 pixels wide and 3 high, with its top-left corner at (x, y); the brush
        /// is disposed at once.
        /// </summary>
        private void AddDot(int x, int y, Color color, Graphics g)
        {
            Brush brush = new SolidBrush(color);
            g.FillEllipse(brush, x, y, 4, 3);
            brush.Dispose();
        }
        /// <summary>
        /// Draws a 2-pixel-wide horizontal line from x to x + wirelen at height y.
        /// </summary>
        private void DrawLine(int x, int y, int wirelen, Color color, Graphics g)
        {
            Pen p = new Pen(color, 2);
            g.DrawLine(p, x, y, x + wirelen, y);
            p.Dispose();
        }
        /// <summary>
        /// Fills a bar 3 pixels high with an outline. Stripes add ten white 5-pixel blocks every 15
        /// pixels, starting 7 pixels in.
        /// </summary>
        private void DrawWireMapSmallPerWire(int x, int y, int wirelen, Color brushcolor, Graphics g,
            bool stripes, Color penColor)
        {
            Rectangle r = new Rectangle(x, y, wirelen, 3);
            Pen p = new Pen(penColor);
            Brush b = new SolidBrush(brushcolor);
            g.FillRectangle(b, r);
            // The stripe positions do not depend on wirelen. With strp = 9, the last block spans x
            // + 142 to x + 146, even when the bar is shorter than that.
            if (stripes)
            {
                Brush stripeBrush = new SolidBrush(Color.White);
                for (int strp = 0; strp < 10; strp++)
                {
                    // Starting at y + 1 with a height of 3, each block reaches one row below the
                    // filled bar.
                    Rectangle r_strp = new Rectangle(x + 7 + strp * 15, y + 1, 5, 3);
                    g.FillRectangle(stripeBrush, r_strp);
                }
                stripeBrush.Dispose();
            }
            // The outline is drawn after the fill and the stripes, so it stays on top of them at
            // the edges.
            g.DrawRectangle(p, r);
            b.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Callers of this implementation get null and must handle it.
        /// </summary>
        public override Bitmap GetWireMapBitmap(WireMapOperationInput wmapInput)
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the wiremap picture through a native call that fills a raw 24-bit pixel buffer.
    /// </summary>
    public class WiremapGraphicsFromDalrovoDll : IWireMap
    {
        public WiremapGraphicsFromDalrovoDll()
        {
        }

        /// <summary>
        /// Each call allocates and frees its own native buffer, so calls share no state.
        /// </summary>
        public override Bitmap GetWireMapBitmap(WireMapOperationInput wmapInput)
        {
            return this.getWiremapbmp(wmapInput);
        }

        Bitmap getWiremapbmp(WireMapOperationInput wmapInput)
        {
            // The buffer holds 164 by 84 pixels at 3 bytes each, with each row padded to 4 bytes.
            // 492 bytes round up to 492, and 492 × 84 = 41328.
            int len = 41328;
            Bitmap b = null;
            // The native routine writes into this block. Its size must equal len, because the same
            // count is used for both copies below.
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(len);
            try
            {
                // These long member chains throw if any link is null. The finally block still
                // frees the buffer in that case.
                string strCablePairing = wmapInput.sigmaTestResult.autotestInfoCommonManaged.cablePairing.ToString();
                string strCablePairComb = wmapInput.sigmaTestResult.autotestInfoCommonManaged.cableDbData.PairComb;
                string strProbe = GlobalDictionaries.GetFormattedStringFromProbe(wmapInput.sigmaTestResult.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType);

                // Copies the pair lengths into the marshalled copper result. The copy is a local
                // struct and is dropped when the block ends.
                using (UnmanagedDataMarshaller<CopperTestResultFull> x = new UnmanagedDataMarshaller<CopperTestResultFull>(true, UnmanageDataMarshallerTypeE.CopperTestResultFull))
                {
                    CopperTestResultFull CopperTestResult = x.GetStructure();
                    // Only the four pair lengths and the overall length are copied across.
                    LengthResultManaged lenManaged = wmapInput.sigmaTestResult.cuTestResultFullManaged.SummaryResults.Length;
                    CopperTestResult.SummaryResults.Length.fPair12 = lenManaged.fPair12;
                    CopperTestResult.SummaryResults.Length.fPair36 = lenManaged.fPair36;
                    CopperTestResult.SummaryResults.Length.fPair45 = lenManaged.fPair45;
                    CopperTestResult.SummaryResults.Length.fPair78 = lenManaged.fPair78;
                    CopperTestResult.SummaryResults.Length.fOverallLength = lenManaged.fOverallLength;
                }

                IntPtr ipv = buffer;

                // The near-end pins come first, then the shield. The remote set, ending in R,
                // follows in the same order in the native call.
                byte[] p1 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin1);
                byte[] p2 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin2);
                byte[] p3 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin3);
                byte[] p4 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin4);
                byte[] p5 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin5);
                byte[] p6 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin6);
                byte[] p7 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin7);
                byte[] p8 = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin8);

                byte[] p1R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin1R);
                byte[] p2R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin2R);
                byte[] p3R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin3R);
                byte[] p4R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin4R);
                byte[] p5R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin5R);
                byte[] p6R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin6R);
                byte[] p7R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin7R);
                byte[] p8R = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_pin8R);

                byte[] shield = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_shield);
                byte[] shieldR = StringHelper.ConvertStringToUnAllocByteArray(wmapInput.wireMapResult.wmap_shieldR);

                // The overall shield result is passed as its enum value cast to int.
                ResultType shieldIntegrity = wmapInput.sigmaTestResult.cuTestResultFullManaged.SummaryResults.shieldIntegrity.ResultShieldOverall;
                byte[] cablePairing = StringHelper.ConvertStringToUnAllocByteArray(strCablePairing);
                byte[] pairComb = StringHelper.ConvertStringToUnAllocByteArray(strCablePairComb);
                byte[] probeType = StringHelper.ConvertStringToUnAllocByteArray(strProbe);
                int MeterorFt;
                // 0 selects meters and 1 selects feet.
                if (wmapInput.lengthUnit == LengthUnit.METER)
                    MeterorFt = ((1 == 1) ? 0 : 0);
                else
                    MeterorFt = ((0 == 1) ? 0 : 1);
                // ipv is the same pointer as buffer, so the native routine paints straight into
                // the block that is freed below.
                DalrovoWarePinvoke.getWireMapBmpSigma(                    ipv,
                    p1, p2, p3, p4, p5, p6, p7, p8, shield, 
                    p1R, p2R, p3R, p4R, p5R, p6R, p7R, p8R, shieldR,
                       (int)shieldIntegrity,
                        cablePairing, pairComb, probeType, MeterorFt);

                // The buffer goes through a managed array because Marshal.Copy cannot copy
                // directly from one pointer to another.
                byte[] buffManaged = new byte[len];
                Marshal.Copy(buffer, buffManaged, 0, len);
                // The size and format must match len, otherwise the copy overruns the locked bits.
                b = new Bitmap(
                    164,
                    84, 
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                // Locking the whole 164 by 84 area gives a stride of 164 × 3 = 492 bytes, already
                // a multiple of 4. The rows are therefore contiguous, and one copy of len bytes
                // fills them exactly.
                System.Drawing.Imaging.BitmapData bitmapdata = b.LockBits(
                    new System.Drawing.Rectangle(0, 0, b.Width, b.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadWrite,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                IntPtr scan0 = bitmapdata.Scan0;
                System.Runtime.InteropServices.Marshal.Copy(
                    buffManaged, 0, scan0, len);
                // The pixels become part of the bitmap only after UnlockBits, so this must run
                // before the bitmap is returned.
                b.UnlockBits(bitmapdata);
            }
            finally
            {
                // The native buffer is freed even if the call or the bitmap setup throws.
                Marshal.FreeHGlobal(buffer);
            }
            // On the normal path b is a new bitmap; any exception propagates after the buffer has
            // been freed.
            return b;
        }
    }
}
