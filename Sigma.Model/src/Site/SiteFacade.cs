/*
 * Holds a site list manager and a site operations object for callers to share; both are set
 * through the properties and stay null until then.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Site
{
    public class SiteFacade
    {
        private AbstractListManager<ListSiteDbData, SiteDbData> mSiteManager;
        private ISiteOps mISiteOps;

        public AbstractListManager<ListSiteDbData, SiteDbData> SiteManager
        {
            get { return mSiteManager; }
            set { mSiteManager = value; }
        }

        public ISiteOps SiteOps
        {
            get { return mISiteOps; }
            set { mISiteOps = value; }
        }

        public SiteFacade()
        {
        }
    }
}
