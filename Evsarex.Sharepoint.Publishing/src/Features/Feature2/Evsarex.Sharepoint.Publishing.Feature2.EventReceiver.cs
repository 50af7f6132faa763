/*
 * Switches a web to a custom master page and a fixed welcome page when the feature is activated,
 * and reverses this on deactivation. Activation stores the previous master URL and welcome page in
 * the web's property bag under two keys. Deactivation deletes three lists found by localized
 * titles, restores both values from those keys and removes the keys. It then tries to delete the
 * master page file and a style folder. Deactivation reads both keys, so activation must have
 * stored them first.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Evsarex.Sharepoint.Publishing.Features.Feature2
{
    [Guid("206d4727-9e89-426e-b5a5-a96e50710787")]
    public class Feature2EventReceiver : SPFeatureReceiver
    {
        const string constResource =  "FenbeVo";
        const string constListPageLayoutTitle = "pageLayoutTitle";
        const string constListPagesTitle = "pages";
        const string constListEvsarexStyleLibrary = "evsarexStyleLibrary";
        const string constEvsarexMasterPagePath = "/_catalogs/masterpage/evsarex.master";
        const string constmundMasterPageFilesPath = @"Style Library/mc";
        const string constDefaultPage = "Pages/default.aspx";
        const string constException = "When Microsoft Sharepoint Publishing Infrastructure activated, Evsarex Publishing Infrastructure can't be activated.";
        const string constSharepointPublishingFId = "f6924d36-2fa8-4f0b-b16d-06b7250180fa";
        const string constPropertyForOldCustomMaster = "Evsarex_OldCustomMaster";
        const string constPropertyForOldWelcomePage = "Evsarex_OldWelcoMePage";
        private const string constServerRelativeRootWeb = "/";
        private const string constResourcePathFormat = @"{0}\Resources\";
        private const string constAppGlobalResource = "App_GlobalResources";
        private const string constResourceFileName = "FenbeVo.resx";

        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            SPWeb site = (SPWeb) properties.Feature.Parent;
            site.AllProperties[constPropertyForOldCustomMaster] = site.CustomMasterUrl;
            // The root web's relative URL is /, and prefixing it would give a double slash. A web
            // at /sites/a gets /sites/a/_catalogs/masterpage/evsarex.master.
            if (site.ServerRelativeUrl != constServerRelativeRootWeb)
                site.CustomMasterUrl = site.ServerRelativeUrl + constEvsarexMasterPagePath;
            else
               site.CustomMasterUrl = constEvsarexMasterPagePath;

            SPFolder rootFolder = site.RootFolder;
            site.AllProperties[constPropertyForOldWelcomePage] = rootFolder.WelcomePage;

            rootFolder.WelcomePage = constDefaultPage;
            rootFolder.Update();
            // The property bag entries are saved by this web update, which runs after the folder
            // update.
            site.Update();
        }

        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            SPWeb site = (SPWeb)properties.Feature.Parent;
            SPList pageLayoutLibrary = site.Lists.TryGetList(Localization.GetValue(constResource, constListPageLayoutTitle));
            if (pageLayoutLibrary != null)
            {
                pageLayoutLibrary.Delete();
            }

            SPList pageslibrary = site.Lists.TryGetList(Localization.GetValue(constResource, constListPagesTitle));
            if (pageslibrary != null)
            {
                pageslibrary.Delete();
            }

            SPList evsarexStyleLibrary = site.Lists.TryGetList(Localization.GetValue(constResource, constListEvsarexStyleLibrary));
            if (evsarexStyleLibrary != null)
            {
                evsarexStyleLibrary.Delete();
            }

            // Both stored values are read back here, before their keys are removed below.
            site.CustomMasterUrl = site.AllProperties[constPropertyForOldCustomMaster].ToString();

            SPFolder rootFolder = site.RootFolder;
            rootFolder.WelcomePage = site.AllProperties[constPropertyForOldWelcomePage].ToString();
            rootFolder.Update();

            site.AllProperties.Remove(constPropertyForOldCustomMaster);
            site.AllProperties.Remove(constPropertyForOldWelcomePage);
            site.Update();
            try
            {
                // TrimEnd turns the root's / into an empty string, which gives the same path that
                // activation set. Any failure while deleting the file or the folder is ignored.
                SPFile customMasterpage = site.GetFile(site.ServerRelativeUrl.TrimEnd('/') + constEvsarexMasterPagePath);
                customMasterpage.Delete();

                SPFolder customMasterpageFolder = site.GetFolder(constmundMasterPageFilesPath);
                customMasterpageFolder.Delete();
            }
            catch { }
        }
    }
}
