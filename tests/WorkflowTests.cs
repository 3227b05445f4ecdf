/*
 * Loads a copper job file through the cloud controller and checks that its site becomes the
 * project's site and its first cable label becomes the current label. Settings and project data
 * are saved as bytes first. The finally block restores them, reverts the label source and reopens
 * the site's database, so the load's changes don't leak into other tests.
 */
using System.IO;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The Workflow label source: a job file that the cloud hands the unit, loaded as its list's Yes does.
    /// </summary>
    public class WorkflowTests
    {
        /// <summary>
        /// LoadConfig is given this file's name without the folder or extension.
        /// </summary>
        const string JOB = @"\ResidentFlash2\SigmaData\OrioleConfJson\Riser job.json";

        [Fact]
        public void LoadingACopperJobSetsItsSite()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                // Taken before the job loads; the finally block turns these back into objects and
                // pushes them to memory and file.
                byte[] settings = MemoryStreamHelper.GetArrayByteFromMemory(f.ManagedTestSetting.FetchData());
                byte[] project = MemoryStreamHelper.GetArrayByteFromMemory(f.ProjectSettings.FetchData());
                // Does nothing if the folder exists already.
                Directory.CreateDirectory(@"\ResidentFlash2\SigmaData\OrioleConfJson");
                // The site name and first cable label written here are what the asserts below look
                // for.
                File.WriteAllText(JOB, "{\"info\":{\"name\":\"Riser job\",\"media\":\"TwistedPair\",\"workflowId\":31,\"operatorName\":\"Ann\","
                    + "\"site\":{\"name\":\"Riser 7\"},\"cables\":[{\"label\":\"R7-01\",\"workflowId\":31}],\"testProfile\":{"
                    + "\"cableInfo\":{\"name\":\"CAT 6 UTP\",\"manufacturerName\":\"Generic UTP\",\"performanceGrade\":\"CAT6\"},"
                    + "\"connectorInfo\":{\"name\":\"UTP Mod Jack 6\",\"manufacturerName\":\"Generic Unshielded\",\"performanceGrade\":\"CAT6\",\"type\":\"UTP\"},"
                    + "\"testsInfo\":[{\"testStandard\":\"TIA\",\"testLimit\":\"TIA - Cat 6 Channel\"}]}}}");
                try
                {
                    Assert.True(f.ComplexCloudController.LoadConfig("Riser job"));
                    Assert.Equal("Riser 7", f.ProjectSettings.FetchData().SiteData.Name);
                    Assert.NotNull(f.SiteFacade.SiteManager.GetElementFromList("Riser 7"));
                    Assert.Equal("R7-01", f.LabelManagerController.GetCurrentTrimmedLabel());
                }
                finally
                {
                    File.Delete(JOB);
                    // the other tests go on with the unit's own label source, settings and site
                    f.LabelUiOps.SetToSimpleLabelIfLbt();
                    f.ManagedTestSetting.PushDataToMemoryAndFile(MemoryStreamHelper.GetObjectFromArrayByte<ConsolidatedSettings>(settings));
                    f.ProjectSettings.PushDataToMemoryAndFile(MemoryStreamHelper.GetObjectFromArrayByte<ProjectSettingsData>(project));
                    // Runs last, after the project settings are restored, so the database opened
                    // is the one for the restored site.
                    f.DbFacadeOps.CreateOrOpenIfExistDbBasedFromSiteName();
                }
            });
        }
    }
}
