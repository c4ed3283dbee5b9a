/*
 * Runs the Sketch export plugin through sketchtool in a background task, reads the JSON layer tree
 * it writes, and executes that tree as an ImportFromSketchCommand on the workspace. Import first
 * checks that sketchtool exists and then awaits the plugin. If the token source was cancelled
 * meanwhile, it returns without further action. Otherwise it shows an error dialog or runs the
 * command, and then deletes the temporary export folder. That folder comes from the SketchContext,
 * and the progress view polls a progress file inside it while the plugin runs.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Texts;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UI;
using Externals.Telriren.UnityUtils.Utils;
using Telriren.UnitySerialization;
using UnityEngine;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;

namespace Brabedex.Scripts.SketchImport
{
    public class SketchImport : RectTransformBehaviour
    {
        #region Data

        private Workspace _workspace;

        #endregion

        #region Implemented Implementations

        protected override void Awake()
        {
            base.Awake();

            // The Workspace component must sit on the same GameObject, because every dialog and
            // the command go through it.
            _workspace = GetComponent<Workspace>();
        }

        #endregion

        #region PublicMethods

        public async Task Import(SketchContext settings, CancellationTokenSource cancelation)
        {
            if (!File.Exists(SketchConstants.SketchtoolPath))
            {
                _workspace.Dialogs.ErrorDialog.Show(Messages.Dialogs.SketchIsNotFound);
                return;
            }

            var pluginPath = Path.Combine(Application.streamingAssetsPath, SketchConstants.SketchPluginPath);

            // Only the external run and the file read happen off the main thread; the dialog and
            // command calls that follow come after the await.
            var data = await Task.Run(() => RunSketchPlugin(pluginPath, settings));

            // Cancellation is checked only after the plugin finishes, so a running export is not
            // interrupted. This path also returns before the folder is deleted.
            if(cancelation.IsCancellationRequested)
                return;

            if (data == null)
            {
                _workspace.Dialogs.ErrorDialog.Show(Messages.Dialogs.SketchPluginDidntReturnAnyData);
            }
            else if (!data.Children.IsNullOrEmpty())
            {
                RunImportCommand(settings, data);
            }
            else
            {
                var error = settings.OnlySelectedArtboards 
                    ? Messages.Dialogs.NoSketchArtboardsSelected 
                    : Messages.Dialogs.NoSketchArtboards;
                _workspace.Dialogs.ErrorDialog.Show(error);
            }
            
            // Reached after each of the three outcomes, but not when sketchtool is missing, when
            // the run was cancelled, or when the import command throws.
            Directory.Delete(settings.Path, true);
        }

        #endregion

        #region PrivateMethods

        private void RunImportCommand(SketchContext settings, SketchLayer data)
        {
            var command = new ImportFromSketchCommand(_workspace, data, settings.ResizeArtboards, settings.Path, settings.ScaleFactor);
            if (settings.OnlySelectedArtboards)
                command.KeepUnexportedArtboards();
            _workspace.ExecuteCommand(command, persistentExecute: false);
        }

        private SketchLayer RunSketchPlugin(string pluginPath, SketchContext settings)
        {
            // The folder is created before the plugin runs so that the plugin's output and the
            // progress file have somewhere to go.
            Directory.CreateDirectory(settings.Path);
            // Each single quote becomes '\'' so the JSON can sit inside the single-quoted
            // --context value. For example, it's becomes it'\''s: the quote is closed, an escaped
            // quote is added, and the quote is reopened.
            var json = settings.ToJSON().Replace("'", "'\\''");

            // Builds run "<plugin path>" "export" --without-activating  --context='<json>' with
            // each path and name quoted.
            var arguments =
                SketchConstants.RunCommand
                + " \"" + pluginPath + "\" "
                + "\"" + SketchConstants.SketchCommandName + "\" "
                + SketchConstants.WithoutActivating + " "
                + " --context='" + json + "'";

            ProcessUtil.Run(SketchConstants.SketchtoolPath, arguments, false);
            // The result file is read right after the run call returns; a null result is handled
            // by Import as "no data".
            return JsonUtil.DeserializeFile<SketchLayer>(Path.Combine(settings.Path, BrabedexFileConstants.SketchXDDataFile));
        }

        #endregion
    }
}
