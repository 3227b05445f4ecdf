/*
 * Renders one wiremap bitmap from a test result and shares it among all registered UIImage
 * controls. Register sizes each new image and adds it once. CreateBitMapAndAssignToMembers moves
 * the work onto the parent control's thread. There, the previous bitmap is released, a new one is
 * rendered and the same instance is assigned to every registered image. DestroyBitmap detaches the
 * images before disposing the bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;
using Sigma.Model.Wiremap;
using BelnoLor.Base;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Creates the wiremap bitmap from a SigmaTestResult on the UI thread of the parent control
    /// and assigns it to all registered image objects.
    /// </summary>
    public class WiremapBmpManager : IWiremapBmpManager
    {
        private Bitmap mWiremapBmp;
        private readonly Control mParent;
      
        private readonly List<UIImage> lstUimage = new List<UIImage>();

        public WiremapBmpManager(Control c)
        {
            mParent = c;
        }

        public void Register(object c)
        {
            // Objects that are not a UIImage are ignored.
            var im = c as UIImage;
            if (im != null)
            {
                //set image object to desired size
                int sizeNr = lstUimage.IndexOf(im);
                // Only unregistered images are sized and added, so registering the same image
                // twice changes nothing.
                if (sizeNr < 0)
                {
                    Size sz = AutoTestUiStaticUtility.getWiremapBitmapSize();
                    im.Size = sz;
                    lstUimage.Add(im);
                }
            }
        }

        public void DestroyBitmap()
        {
            foreach (UIImage im in lstUimage)
            {
                // Images are cleared first so no control keeps painting a disposed bitmap.
                im.Image = null;
            }

            if (mWiremapBmp != null)
            {
                mWiremapBmp.Dispose();
                mWiremapBmp = null;
            }
        }

        public void CreateBitMapAndAssignToMembers(SigmaTestResult sigmaTestRes, LengthUnit lengthUnit)
        {
            //setting it on right thread.
            DelegateVoidReturnVoidParam method = delegate { prvCreateBitMapAndAssignToMembers(sigmaTestRes, lengthUnit); };
            // The images belong to mParent, so creation and assignment run on its UI thread.
            ViewUtility.ViewMethodAutoInvokeIfNeeded(mParent, method);
        }

        private void prvCreateBitMapAndAssignToMembers(SigmaTestResult sigmaTestRes, LengthUnit lengthUnit)
        {
            //parameter precondition check:
            if (sigmaTestRes == null)
            {
                // A null result leaves the current bitmap and images unchanged.
                return;
            }
            
            //CleanResource
            DestroyBitmap();

            IWireMap wiremapbmpCreator = new WiremapGraphicsFromDalrovoDll();
            var input = new WireMapOperationInput
            {
                wireMapResult = sigmaTestRes.cuTestResultFullManaged.SummaryResults.Wiremap,
                lengthUnit = lengthUnit,
                sigmaTestResult = sigmaTestRes
            };
            // One bitmap object is shared by all registered images and disposed by the next
            // DestroyBitmap.
            mWiremapBmp = wiremapbmpCreator.GetWireMapBitmap(input);
            
            //apply to UI elements 
            foreach (UIImage im in lstUimage)
            {
                im.ImageTransparentColor = IWireMap.ImageTransparentColor;
                im.Image = mWiremapBmp;
            }
        }
    }
}
