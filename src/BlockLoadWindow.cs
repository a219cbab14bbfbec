namespace BlockConverter
{
    using Autodesk.AutoCAD.DatabaseServices;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Threading;

    public sealed partial class BlockLoadWindow : Window
    {
        private readonly Database database;
        private readonly Transaction transaction;
        private SortedList<string, BlockItem> dynamicBlocks;
        private DispatcherTimer startTimer;
        private DispatcherTimer pollTimer;
        private decimal tickCount;
        private bool searchCompleted;
        private readonly Stopwatch stopwatch;
        private readonly double timeoutSeconds;
        private readonly int tickInterval;

        private BlockLoadWindow()
        {
            this.InitializeComponent();
        }

        public BlockLoadWindow(string message, Database database, Transaction transaction) : this()
        {
            this.StatusText.Text = message;
            this.database = database;
            this.transaction = transaction;
            this.stopwatch = new Stopwatch();
            this.stopwatch.Reset();
            this.stopwatch.Start();
            this.timeoutSeconds = 60.0;
            this.tickInterval = 2000;
        }

        /// <summary>
        /// The block names that the search looks for, as a wildcard pattern.
        /// </summary>
        internal const string SearchPattern = "*DIN_ALINEACION*";

        private void StartSearch()
        {
            // The delegate is stored in a static field so the callback can call EndInvoke on the
            // same instance.
            BlockFinder.Search = new BlockFinder.BlockSearch(BlockFinder.BuscarBloques);
            BlockFinder.Search.BeginInvoke(this.database, this.transaction, SearchPattern, new AsyncCallback(this.SearchCompleted), null);
        }

        /// <summary>
        /// Runs on a worker thread; the UI thread reads the result only through the flag polled by
        /// the timer. A search that throws is written on the command line and leaves no list, so
        /// the window closes.
        /// </summary>
        private void SearchCompleted(IAsyncResult result)
        {
            try
            {
                this.dynamicBlocks = BlockFinder.Search.EndInvoke(result);
            }
            catch (Exception exception)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + Messages.MSG_exception + exception.Message + "\n");
            }
            this.searchCompleted = true;
        }

        private void PollTimerTick(object sender, EventArgs e)
        {
            // Until the background search sets the flag, every tick returns early; a null or empty
            // result closes the window at once with DialogResult false.
            if (this.searchCompleted)
            {
                if (this.dynamicBlocks != null)
                {
                    if (this.dynamicBlocks.Count != 0)
                    {
                        // With a 60 second timeout and a 2000 tick interval, 60 / 2000 truncates
                        // to 0, so this passes only on the first counted tick and closes on the
                        // second.
                        if (this.tickCount++ <= (int)(this.timeoutSeconds / this.tickInterval))
                        {
                            // The stopwatch runs from the constructor, so this ends the wait once
                            // timeoutSeconds have passed since the window was made.
                            if (this.stopwatch.Elapsed.TotalSeconds <= this.timeoutSeconds)
                            {
                                return;
                            }
                        }
                    }
                }
                this.pollTimer.Stop();
                base.DialogResult = false;
                this.Close();
            }
        }

        private void StartTimerTick(object sender, EventArgs e)
        {
            // Stopped first so the search starts only once.
            this.startTimer.Stop();
            this.StartSearch();
        }

        public SortedList<string, BlockItem> ListaBloquesDin
        {
            get
            {
                return this.dynamicBlocks;
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            this.startTimer = new DispatcherTimer();
            this.startTimer.Tick += new EventHandler(this.StartTimerTick);
            // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds: 110
            // milliseconds.
            this.startTimer.Interval = new TimeSpan(0, 0, 0, 0, 110);
            this.startTimer.Start();
            this.pollTimer = new DispatcherTimer();
            this.pollTimer.Tick += new EventHandler(this.PollTimerTick);
            // Also days, hours, minutes, seconds, milliseconds: tickInterval milliseconds.
            this.pollTimer.Interval = new TimeSpan(0, 0, 0, 0, this.tickInterval);
            this.pollTimer.Start();
            // Closed from the title bar, the window must not be closed again by the poll.
            this.Closed += delegate { this.pollTimer.Stop(); };
        }
    }
}
