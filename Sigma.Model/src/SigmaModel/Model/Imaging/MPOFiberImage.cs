/*
 * Renders two GDI+ bitmaps for 12-fiber MPO results. One is a fiber map showing the transmit and
 * receive connectors, with a line for each connected fiber. The other is a horizontal bar chart of
 * per-fiber loss. The constructor picks a light scheme for local display or a dark one otherwise;
 * in both drawings, fibers selected by the MPOChannel bit mask are coloured green for pass and red
 * for fail, and unselected fibers are drawn in yellow or orange. The caller receives a new Bitmap
 * from each public method.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Data;
using ZALRONEX.MPO;
using System.Drawing;

namespace SigmaModel.Model.Imaging
{
    public class MPOFiberImage
    {
        private const int CHANNEL_ORIGIN_X = 10;
        private const int CHANNEL_ORIGIN_Y = 0;
        private const int CHANNEL_SPACE_X = 100;
        private const int CHANNEL_SPACE_Y = 22;
        private const int CHART_ORIGIN_X = 10;
        /// <summary>
        /// Vertical offset of the loss chart's axes and bars, leaving room above them.
        /// </summary>
        private const int CHART_ORIGIN_Y = 20;
        /// <summary>
        /// Height of the axis arrow heads. Bars start ARROW_SIZE + 2 pixels below the chart top so
        /// the first bar clears the arrow.
        /// </summary>
        private const int ARROW_SIZE = 5;

        /// <summary>
        /// Pen and brush fields are named after their dark-scheme colours. In the local scheme,
        /// white_pen and white_brush are black and the yellow ones are orange.
        /// </summary>
        private Pen white_pen;
        private Pen gray_pen;
        private Pen red_pen;
        private Pen green_pen;
        private Pen yellow_pen;
        private SolidBrush white_brush;
        private SolidBrush green_brush;
        private SolidBrush red_brush;
        private SolidBrush yellow_brush;
        private SolidBrush darkgray_brush;
        private SolidBrush background_brush;
        private Font font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);

        public MPOFiberImage(bool IsLocal)
        {
            if (IsLocal)
            {
                white_pen = new Pen(Color.Black);
                gray_pen = new Pen(Color.Gray);
                red_pen = new Pen(Color.Red);
                green_pen = new Pen(Color.LimeGreen);
                yellow_pen = new Pen(Color.Orange);
                white_brush = new SolidBrush(Color.Black);
                green_brush = new SolidBrush(Color.LimeGreen);
                red_brush = new SolidBrush(Color.Red);
                yellow_brush = new SolidBrush(Color.Orange);
                darkgray_brush = new SolidBrush(Color.DarkGray);
                background_brush = new SolidBrush(Color.White);
            }
            else
            {
                white_pen = new Pen(Color.White);
                gray_pen = new Pen(Color.Gray);
                red_pen = new Pen(Color.Red);
                green_pen = new Pen(Color.LimeGreen);
                yellow_pen = new Pen(Color.Yellow);
                white_brush = new SolidBrush(Color.White);
                green_brush = new SolidBrush(Color.LimeGreen);
                red_brush = new SolidBrush(Color.Red);
                yellow_brush = new SolidBrush(Color.Yellow);
                darkgray_brush = new SolidBrush(Color.DarkGray);
                background_brush = new SolidBrush(Color.Black);
            }
        }


        /// <summary>
        /// Draws the left connector at x=10 with its fibers at x=15, and the right connector at
        /// size.Width - 65 + 10. For a 300-pixel-wide image, the right template starts at x=245 and
        /// its fibers at x=250. The links are drawn last, over both connectors.
        /// </summary>
        public Image drawFiberMap(
            short[] connection_map,
            short[] reference_map,
            MPOChannel channel,
            Size size)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics gfx = Graphics.FromImage(bitmap);

            //draw background
            gfx.FillRectangle(background_brush, new Rectangle(0, 0, size.Width, size.Height));

            int keytemplate_offset = size.Width - 65;
            drawMPOKeyTemplate(gfx, new Rectangle(10, 0, 40, size.Height - 1));
            // Left-side anchor points sit on each circle's right edge, and right-side points on
            // the left edge, so the links span the gap between the connectors.
            Point[] left = drawMPOChannels(gfx, new Rectangle(15, 0, 50, size.Height), true);

            drawMPOKeyTemplate(gfx, new Rectangle(10 + keytemplate_offset, 0, 40, size.Height - 1));
            Point[] right = drawMPOChannels(gfx, new Rectangle(10 + keytemplate_offset + 5, 0, 50, size.Height), false);

            drawMPOlinks(gfx, left, right, connection_map, reference_map, channel);

            return bitmap;
        }

        /// <summary>
        /// Draws the connector body as an outline rect.Width - 10 wide, plus a 10-pixel key tab on
        /// its right side spanning 40% to 60% of the height. For a height of 240, the tab starts 96
        /// pixels down and is 48 pixels tall.
        /// </summary>
        private void drawMPOKeyTemplate(Graphics gfx, Rectangle rect)
        {
            //draw key pin
            gfx.DrawRectangle(gray_pen, rect.X, rect.Y, rect.Width - 10, rect.Height);
            gfx.DrawRectangle(gray_pen, rect.X + rect.Width - 10, rect.Y + (int)(rect.Height * 0.4), 10, (int)(rect.Height * 0.2));
        }

        private Point[] drawMPOChannels(Graphics gfx, Rectangle rect, bool IsTX)
        {
            List<Point> points = new List<Point>(16);

            // Fits 12 circles into the height: 240 pixels gives 20-pixel circles. Any remainder
            // below the twelfth circle is left blank.
            int size = rect.Height / 12;

            Rectangle channel_box = new Rectangle(rect.X, rect.Y, size, size);

            for (int ch = 0; ch < 12; ch++)
            {
                gfx.DrawEllipse(gray_pen, channel_box);
                // Labels 1 to 9 are offset by a third of the circle width; the two-digit labels 10
                // to 12 are offset by only an eighth so they fit inside the circle.
                if (ch < 9)
                    gfx.DrawString(String.Format("{0}", ch + 1), font, white_brush, channel_box.Location.X + size / 3, channel_box.Location.Y);
                else
                    gfx.DrawString(String.Format("{0}", ch + 1), font, white_brush, channel_box.Location.X + size / 8, channel_box.Location.Y);

                if (IsTX)
                    points.Add(new Point(channel_box.Location.X + size, channel_box.Location.Y + size / 2));
                else
                    points.Add(new Point(channel_box.Location.X, channel_box.Location.Y + size / 2));
                channel_box.Y += size;
            }
            return points.ToArray();
        }

        /// <summary>
        /// connection_map[i] holds the receive index (0 to 11) that transmit fiber i reaches, and
        /// 15 means no link, so nothing is drawn for it. reference_map is indexed the same way and
        /// must be at least as long as connection_map.
        /// </summary>
        private void drawMPOlinks(Graphics gfx, Point[] tx, Point[] rx, short[] connection_map, short[] reference_map, MPOChannel channel)
        {
            MPOChannel bit = MPOChannel.TX1;
            for (int tx_ch = 0; tx_ch < connection_map.Length; tx_ch++)
            {
                if (connection_map[tx_ch] != 15)
                {
                    // << binds tighter than &, so the test shifts TX1's value left by the fiber
                    // index and checks that bit in the channel mask.
                    if (((short)bit << tx_ch & (int)channel) > 0)
                    {
                        // A selected fiber is green when it lands on the same receive position as
                        // the reference map, and red otherwise.
                        if (connection_map[tx_ch] == reference_map[tx_ch])
                            gfx.DrawLine(green_pen, tx[tx_ch].X, tx[tx_ch].Y, rx[connection_map[tx_ch]].X, rx[connection_map[tx_ch]].Y);
                        else
                            gfx.DrawLine(red_pen, tx[tx_ch].X, tx[tx_ch].Y, rx[connection_map[tx_ch]].X, rx[connection_map[tx_ch]].Y);
                    }
                    else
                    {
                        gfx.DrawLine(yellow_pen, tx[tx_ch].X, tx[tx_ch].Y, rx[connection_map[tx_ch]].X, rx[connection_map[tx_ch]].Y);
                    }
                }
            }
        }

        public Image drawLossChart(short[] loss, short limit, MPOChannel channel, Size size)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics gfx = Graphics.FromImage(bitmap);

            //draw background
            gfx.FillRectangle(background_brush, new Rectangle(0, 0, size.Width, size.Height));

            // The axis box is 5 pixels shorter than the bar box, so the x-axis line sits just
            // under the bars' area.
            drawChartAxis(gfx, new Rectangle(10, CHART_ORIGIN_Y, size.Width - 10, size.Height - CHART_ORIGIN_Y - 10));
            drawBar(gfx, new Rectangle(10, CHART_ORIGIN_Y, size.Width - 10, size.Height - CHART_ORIGIN_Y - 5), loss, limit, channel);

            return bitmap;
        }

        private void drawChartAxis(Graphics gfx, Rectangle rect)
        {
            //draw axis
            gfx.DrawLine(white_pen, rect.X, rect.Y, rect.X, rect.Y + rect.Height);
            // The red vertical line at half width marks the limit, because drawBar scales the
            // limit to exactly half of rect.Width.
            gfx.DrawLine(red_pen, rect.X + rect.Width / 2, rect.Y, rect.X + rect.Width / 2, rect.Y + rect.Height);
            gfx.DrawLine(white_pen, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y + rect.Height);

            gfx.FillPolygon(white_brush, new Point[] { 
                new Point(rect.X, rect.Y), 
                new Point(rect.X + 5, rect.Y+ 5), 
                new Point(rect.X - 5, rect.Y + 5)
            });

            gfx.FillPolygon(white_brush, new Point[] { 
                new Point(rect.X + rect.Width, rect.Y + rect.Height), 
                new Point(rect.X + rect.Width - 5, rect.Y + rect.Height + 5), 
                new Point(rect.X + rect.Width - 5, rect.Y + rect.Height - 5) 
            });
        }

        private void drawBar(Graphics gfx, Rectangle rect, short[] loss, short limit, MPOChannel channel)
        {
            int size = rect.Height / 12;

            // Pixels per display unit, where limit * 0.01 is the limit in display units. A bar
            // therefore spans loss / limit of half the width. For example, with a width of 400 and
            // a limit of 150, the scale is 200 / 1.5 ≈ 133.3, so a loss of 75 gives a 100-pixel
            // bar.
            float width_unity = rect.Width * 0.5f / (limit * 0.01f);


            // Each row is rect.Height / 12 tall, and the bar fills 60% of it, leaving a gap
            // between rows.
            Rectangle bar = new Rectangle(rect.X, rect.Y + ARROW_SIZE + 2, 0, size - (int)(size * 0.4));
            MPOChannel bit = MPOChannel.TX1;

            for (int ch = 0; ch < loss.Length; ch++)
            {
                // Bars are capped at rect.Width - 40 so they never run into the reading text drawn
                // in the last 40 pixels.
                bar.Width = ((int)(loss[ch] * width_unity * 0.01f) < rect.Width - 40) ? (int)(loss[ch] * width_unity * 0.01f) : (rect.Width - 40);
                // 9999 marks a missing reading. Its bar collapses to zero width, and
                // parseMPOReadings shows "-" for it.
                bar.Width = (loss[ch] == 9999) ? 0 : bar.Width;
                if (((short)bit << ch & (int)channel) > 0)
                {
                    // Strictly less than the limit passes, so a loss exactly equal to the limit is
                    // drawn red.
                    if (loss[ch] < (limit))
                        gfx.FillRectangle(green_brush, bar);
                    else
                        gfx.FillRectangle(red_brush, bar);
                }
                else
                {
                    gfx.FillRectangle(yellow_brush, bar);
                }
                gfx.DrawString(parseMPOReadings(loss[ch]), font, white_brush, rect.X + rect.Width - 40, bar.Y);
                bar.Y += size;
            }
        }
        /// <summary>
        /// Readings are in hundredths: 123 prints as "1.23". Any value of 9999 or above prints as
        /// "-".
        /// </summary>
        private string parseMPOReadings(short reading)
        {
            if (reading >= 9999)
                return "-";
            else
                return String.Format("{0:0.00}", reading * 0.01f);
        }
    }
}
