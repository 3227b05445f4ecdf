/*
 * Opens or creates the site database files through the mediator facade's Db. The file names come
 * from FilenameTransformer.GetSiteFullName, applied to site names taken from the project settings
 * and the site manager. Both methods report SUCCESSFUL regardless of what the Db calls do.
 */
using System.Collections.Generic;
using System.IO;
using Sigma.Model.Site;
using Sigma.Model.Interfaces;
using Sigma.Model.Data;
using Talrevio.APIs;
namespace Sigma.Model.Mediator
{
    public class DbFacadeOps : IDbFacadeOps
    {

        private SigmaModelMediatorFacade mSigmaModelMediatorFacade;

        #region Ctor
        public DbFacadeOps(SigmaModelMediatorFacade s)
        {
            mSigmaModelMediatorFacade = s;
        }
        #endregion

        /// <summary>
        /// Handles only the site currently selected in the project settings.
        /// </summary>
        public Talrevio.APIs.DatabaseModule.ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName()
        {
            ProjectSettingsData projectSettings = mSigmaModelMediatorFacade.ProjectSettings.FetchData();
            string fileName = Sigma.Model.Utilities.FilenameTransformer.GetSiteFullName(projectSettings.SiteData.Name);
            mSigmaModelMediatorFacade.Db.ReloadNewFileOrCreateNewWsdFile(fileName);
            return Talrevio.APIs.DatabaseModule.ErrorCodeDB.SUCCESSFUL;
        }

        public Talrevio.APIs.DatabaseModule.ErrorCodeDB InitDps()
        {
            ListSiteDbData siteDbData =
                mSigmaModelMediatorFacade.SiteFacade.SiteManager.GetDataList();
            ProjectSettingsData projectSettings = mSigmaModelMediatorFacade.ProjectSettings.FetchData();

            List<string> siteOperation = new List<string>();
            string fileName = "";
            string currentfilename = Sigma.Model.Utilities.FilenameTransformer.GetSiteFullName(projectSettings.SiteData.Name);            
            foreach (SiteDbData site in siteDbData.SiteList)
            {
                fileName = Sigma.Model.Utilities.FilenameTransformer.GetSiteFullName(site.Name);
                // A site is picked when its database file is missing from disk, or when it is the
                // current site, even if its file exists.
                if ((!File.Exists(fileName))||(site.Name == projectSettings.SiteData.Name))
                {
                    siteOperation.Add(fileName);           
                }
            }
            // Remove followed by Add places the current site's file last, and adds it even when
            // the site list does not contain it. Each file is then passed in turn to
            // ReloadNewFileOrCreateNewWsdFile.
            siteOperation.Remove(currentfilename);
            siteOperation.Add(currentfilename);
            foreach (var site in siteOperation)
            {
                mSigmaModelMediatorFacade.Db.ReloadNewFileOrCreateNewWsdFile(site);
            }
            return Talrevio.APIs.DatabaseModule.ErrorCodeDB.SUCCESSFUL;
        }
    }
}
