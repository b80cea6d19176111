/*
 * Watches the folders of two projects and, after a file change in either, asks the user on the UI
 * thread whether to run the comparison again. The constructor builds one FileSystemWatcher per
 * project and enables both only after both exist. Every change, creation, deletion or rename goes
 * to a handler that skips the compare results file, waits a second and then tries to claim
 * promptBlocked. Only the handler that flips it from 0 to 1 reaches askForNewComparison, so at
 * most one prompt is pending at a time. Dispose sets the flag and nulls the watchers, so a queued
 * prompt does nothing.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Globalization;
using Syritia.Project;
using Syritia.Components;
using Syritia.UIFramework;
using System.ComponentModel;

namespace ProjectComparerTool
{
    sealed class ProjectFilesWatcher : IDisposable
    {
        FileSystemWatcher referenceWatcher;
        FileSystemWatcher compareToWatcher;
        private readonly string referenceProject;
        private readonly string compareToProject;
        private readonly IServiceProvider services;
        private readonly ISynchronizeInvoke syncInvoke;
        /// <summary>
        /// 0 lets a handler claim the prompt and 1 blocks it; the handlers and Dispose set it, and
        /// it is cleared only when the user answers Cancel.
        /// </summary>
        private int promptBlocked;

        public ProjectFilesWatcher(string referenceProject, string compareToProject, IServiceProvider services)
        {
            this.services = services;
            // Fetched once; askForNewComparison uses it to move onto the thread that owns the UI.
            this.syncInvoke = (ISynchronizeInvoke)services.GetService(typeof(ISynchronizeInvoke));
            this.referenceProject = referenceProject;
            this.compareToProject = compareToProject;
            this.referenceWatcher = this.createWatcher(referenceProject);
            try
            {
                this.compareToWatcher = this.createWatcher(compareToProject);
            }
            catch
            {
                // The first watcher is released when the second cannot be created.
                this.Dispose();
                throw;
            }
            // Raising stays off until here, so no event reaches a half-built object.
            this.referenceWatcher.EnableRaisingEvents = this.compareToWatcher.EnableRaisingEvents = true;
        }

        private void onFileRenamed(object sender, RenamedEventArgs e)
        {
            // Path.Combine uses the platform separator, so on Windows this skips names ending in
            // Hardware\AdditionalCompareResults.txc; for a rename e.Name is the new name.
            if (e.Name.EndsWith(Path.Combine("Hardware", "AdditionalCompareResults.txc"))) {
                return;
            }
            // Blocks this watcher thread for a second before the claim, so the prompt comes no
            // sooner than one second after the change.
            Thread.Sleep(1000);
            // Only one caller can move the flag from 0 to 1; every event arriving while it is 1 is
            // dropped, not queued.
            if (Interlocked.CompareExchange(ref this.promptBlocked, 1, 0) == 0)
            {
                this.askForNewComparison();
            }
        }

        private void onFileChanged(object sender, FileSystemEventArgs e)
        {
            if (e.Name.EndsWith(Path.Combine("Hardware", "AdditionalCompareResults.txc"))) {
                return;
            }
            // Same one-second pause and single-claim rule as in onFileRenamed.
            Thread.Sleep(1000);

            if (Interlocked.CompareExchange(ref this.promptBlocked, 1, 0) == 0)
            {
                this.askForNewComparison();
            }
        }

        /// <summary>
        /// Runs on a watcher thread first, then queues itself onto the UI thread and returns at
        /// once. The queued call asks nothing once the object is disposed.
        /// </summary>
        private void askForNewComparison() {
            if (this.syncInvoke.InvokeRequired) {
                // Returns without waiting; the queued call re-enters this method with
                // InvokeRequired false.
                syncInvoke.BeginInvoke(new Action(askForNewComparison), null);
                return;
            }
            // Dispose nulls this field, so a prompt queued before disposal stops here.
            if (this.referenceWatcher == null) {
                return;
            }
            ICommonResourceService2 commonResourceService = (ICommonResourceService2)this.services.GetService(typeof(ICommonResourceService2));
            string prompt = commonResourceService.GetString("Compare again?", CultureInfo.CurrentUICulture);
            string title = commonResourceService.GetString("Project has changed.", CultureInfo.CurrentUICulture) + "\r\n" + commonResourceService.GetString("Do you want to restart comparison?", CultureInfo.CurrentUICulture);
            string yes = commonResourceService.GetString("Yes", CultureInfo.CurrentUICulture);
            string no = commonResourceService.GetString("No", CultureInfo.CurrentUICulture);
            var result = CustomMessageBox.Show(prompt, title, yes, no);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // After OK the flag stays at 1 and both watchers stop raising, so this object
                // prompts no more.
                referenceWatcher.EnableRaisingEvents = false;
                compareToWatcher.EnableRaisingEvents = false;
                IProjectComparerService svc = (IProjectComparerService)services.GetService(typeof(IProjectComparerService));
                svc.CompareSolutions(referenceProject, compareToProject);
            }
            else if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                // Only Cancel reopens the flag; any other dialog result leaves it at 1 and
                // suppresses later prompts.
                Interlocked.Exchange(ref this.promptBlocked, 0);
            }
        }

        private FileSystemWatcher createWatcher(string projectFile) {
            // For C:\a\Plant.proj this gives C:\a\Plant, watched together with all its subfolders.
            string projDir = Path.GetDirectoryName(projectFile);
            string projName = Path.GetFileNameWithoutExtension(projectFile);
            string dir = Path.Combine(projDir, projName);
            FileSystemWatcher watcher = new FileSystemWatcher()
            {
                Path = dir,
                IncludeSubdirectories = true,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.DirectoryName
            };
            // Changed, Deleted and Created share one handler; Renamed needs its own because it
            // passes RenamedEventArgs.
            watcher.Changed += new FileSystemEventHandler(this.onFileChanged);
            watcher.Deleted += new FileSystemEventHandler(this.onFileChanged);
            watcher.Created += new FileSystemEventHandler(this.onFileChanged);
            watcher.Renamed += new RenamedEventHandler(this.onFileRenamed);

            return watcher;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Set first so no handler can claim the prompt during teardown.
            Interlocked.Exchange(ref this.promptBlocked, 1);

            CustomMessageBox.Cancel();
            // The null checks let Dispose run twice and run from the constructor's catch, where
            // compareToWatcher is still null.
            if (this.referenceWatcher != null) {
                this.referenceWatcher.EnableRaisingEvents = false;
                // Removal works because delegates compare equal by target and method, not by
                // instance.
                this.referenceWatcher.Changed -= new FileSystemEventHandler(this.onFileChanged);
                this.referenceWatcher.Deleted -= new FileSystemEventHandler(this.onFileChanged);
                this.referenceWatcher.Created -= new FileSystemEventHandler(this.onFileChanged);
                this.referenceWatcher.Renamed -= new RenamedEventHandler(this.onFileRenamed);
                this.referenceWatcher.Dispose();
                this.referenceWatcher = null;
            }

            if (this.compareToWatcher != null) {
                this.compareToWatcher.EnableRaisingEvents = false;
                this.compareToWatcher.Changed -= new FileSystemEventHandler(this.onFileChanged);
                this.compareToWatcher.Deleted -= new FileSystemEventHandler(this.onFileChanged);
                this.compareToWatcher.Created -= new FileSystemEventHandler(this.onFileChanged);
                this.compareToWatcher.Renamed -= new RenamedEventHandler(this.onFileRenamed);
                this.compareToWatcher.Dispose();
                this.compareToWatcher = null;
            }
        }
        #endregion
    }
}
