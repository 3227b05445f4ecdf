/*
 * Gives typed access to one device operations object. Common holds it, and Fiberware and
 * Copperware expose that same object through the fiber and copper interfaces it may implement.
 * Those casts are done on first read and then cached, so Common must be set before either is read.
 * ProbeWrapper is fetched from its factory on every read.
 */
using System;
using Sigma.Model.Driver;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Unmanaged
{
    public class DalrovoFacadev1
    {
        private ABaseDalrovoDllOpsCommon mIDalrovoDllOps;        
        private Sigma.Model.FiberWare.IFiberWare mIFiberWare;        
        private ICopperWare mICopperWare;
        private DalrovoFacadev1 mDalrovoFacade;
        
        public IProbeWrapper ProbeWrapper
        {
            get
            {
                return ProbeWrapperFactory.GetDefaultWrapperFactory();
            }
        }

        public Sigma.Model.FiberWare.IFiberWare Fiberware
        {
            get
            {
                // The first read casts Common; if it does not implement IFiberWare, a plain
                // Exception with no message is thrown, and since nothing was cached the next read
                // tries again. After a successful cast, later changes to Common do not reach this
                // property.
                if (mIFiberWare == null)
                {
                    mIFiberWare = mIDalrovoDllOps as Sigma.Model.FiberWare.IFiberWare;
                    if (mIFiberWare == null)
                    {
                        throw new Exception();
                    }
                }
                return mIFiberWare;
            }
        }


        public ICopperWare Copperware
        {
            get
            {
                // Same lazy cast and caching as Fiberware, using the copper interface.
                if (mICopperWare == null)
                {
                    mICopperWare = mIDalrovoDllOps as ICopperWare;
                    if (mICopperWare == null)
                    {
                        throw new Exception();
                    }
                }
                return mICopperWare;
            }
        }

        public ABaseDalrovoDllOpsCommon Common
        {
            get
            {
                return mIDalrovoDllOps;
            }

            set
            {
                // Setting a new object does not reset the cached fiber and copper views.
                mIDalrovoDllOps = value;
            }
        }

        public DalrovoFacadev1 DalrovoFacade
        {
            get
            {
                return mDalrovoFacade;
            }

            set
            {
                mDalrovoFacade = value;
            }
        }
        
    }
}
