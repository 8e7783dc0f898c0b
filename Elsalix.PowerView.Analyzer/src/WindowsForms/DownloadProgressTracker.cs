/*
 * Turns raw progress reports into a percentage, a remaining-time estimate and a download speed.
 * UpdateProgress feeds the Progress setter and starts a timer the first time it runs. Each timer
 * tick compares the current percentage and downloaded units with those seen at the first change
 * and at the previous tick. DownloadSpeed and ActualTimeRemaining expose the tick's results. Stop
 * halts and disposes the timer that UpdateProgress created, so UpdateProgress must have run before
 * Stop.
 */
using System;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    internal class DownloadProgressTracker
    {
        public string DownloadSpeed
        {
            get
            {
                // Formatting is delegated to the speed string helper, which receives the total,
                // the latest per-second speed and the downloaded amount.
                return _downloadSpeedString.GetDownloadInfo(_totalDownloadUnits, _downloadSpeed, _actualDownloadedUnits);
            }
        }

        public TimeSpan ActualTimeRemaining
        {
            get { return _actualTimeRemaining; }
        }

        public void DisableDownloadSpeed()
        {
            _downloadSpeedString.DisableDownloadSpeed();
        }

        public void EnableDownloadSpeed()
        {
            _downloadSpeedString.EnableDownloadSpeed();
        }

        public double Progress
        {
            get { return _currentProgressValue; }
            set
            {
                // Near-zero values never become the current value. They only restart the timing
                // baseline when they fall below the last recorded progress, and values above 100
                // are ignored entirely.
                if (value < 0.00001)
                {
                    if (value < _previousProgress)
                    {
                        _timeOfFirstUpdate = DateTime.Now;
                        _previousProgress = value;
                    }
                }
                else if (value <= 100.0)
                {
                    _currentProgressValue = value;
                    if (Math.Abs(_currentProgressValue - _previousProgress) > 0.000001)
                    {
                        _previousProgress = _currentProgressValue;
                        // The first real change fixes the start time used for the overall rate.
                        if (_timeOfFirstUpdate == DateTime.MinValue)
                        {
                            _timeOfFirstUpdate = DateTime.Now;
                        }
                    }
                }
            }
        }

        public void UpdateProgress(ProgressData progressData)
        {
            if (_timer == null)
            {
                _timer = new System.Timers.Timer();
                _timer.Elapsed += ActualTimeRemainingTimer_Tick;
                _timer.Interval = 2000;
                _timer.Start();
            }
            _actualDownloadedUnits = progressData.ActualBytesDownloaded;
            _totalDownloadUnits = progressData.TotalBytesDownloaded;

            // With a known total, the percentage is computed from the unit counts, so 250 of 1000
            // gives 25. Otherwise the caller's own Progress value is used.
            if (_totalDownloadUnits > 0)
            {
                Progress = (float) (_actualDownloadedUnits/_totalDownloadUnits)*100;
            }
            else
            {
                Progress = progressData.Progress;
            }
        }

        private void ActualTimeRemainingTimer_Tick(System.Object sender, System.EventArgs e)
        {
            if (Progress > 0.005)
            {
                var currentTime = DateTime.Now;
                // A tick that finds no start time only records one, and estimates begin on the
                // next tick.
                if (_timeOfFirstUpdate == DateTime.MinValue)
                {
                    _timeOfFirstUpdate = currentTime;
                }
                else
                {
                    TimeSpan elapsedAfterFirstUpdate, elapsedAfterPrevousUpdate;

                    elapsedAfterFirstUpdate = currentTime.Subtract(_timeOfFirstUpdate);
                    elapsedAfterPrevousUpdate = currentTime.Subtract(_timeOfPreviousUpdate);
                    _timeOfPreviousUpdate = currentTime;
                
                    // Skipping when progress did not advance avoids dividing by zero and keeps the
                    // last estimate.
                    if (_currentProgressValue - _previousUpdateValue > 0.0)
                    {
                        double msPerValueUnitFromFirstUpdate, msPerValueUnitFromPreviuosUpdate, msPerValueUnit;

                        // Two rates in milliseconds per percent are averaged. For example, 20%
                        // after 40 s gives 2000, and 18% to 20% over 2 s gives 1000, so 1500 times
                        // the 80.001 remaining gives about 120 s.
                        msPerValueUnitFromFirstUpdate = elapsedAfterFirstUpdate.TotalMilliseconds/_currentProgressValue;

                        msPerValueUnitFromPreviuosUpdate = elapsedAfterPrevousUpdate.TotalMilliseconds / (_currentProgressValue - _previousUpdateValue);

                        msPerValueUnit = (msPerValueUnitFromFirstUpdate + msPerValueUnitFromPreviuosUpdate) / 2.0;

                        _actualTimeRemaining = TimeSpan.FromMilliseconds(msPerValueUnit * (100.001 - _currentProgressValue));
                    }

                    if (_totalDownloadUnits > 0)
                    {
                        // Speed is units per second since the previous tick, and the previous-tick
                        // time itself starts at construction.
                        _downloadSpeed = (float)((_actualDownloadedUnits - _previousDownloadedUnits) * 1000 / elapsedAfterPrevousUpdate.TotalMilliseconds);
                        _previousDownloadedUnits = _actualDownloadedUnits;
                    }
                    
                    // Slow transfers are sampled every second and fast ones every two, while
                    // speeds from 2 to 15 keep the current interval.
                    if (_downloadSpeed < 2)
                    {
                        _timer.Interval = 1000;
                    }
                    else if (_downloadSpeed > 15)
                    {
                        _timer.Interval = 2000;
                    }
                    
                    _previousUpdateValue = _currentProgressValue;
                }
            }
        }

        public void Stop()
        {
            _downloadSpeed = 0;
            _timer.Stop();
            _timer.Dispose();
        }

        private TimeSpan _actualTimeRemaining = TimeSpan.Zero;
        private DateTime _timeOfFirstUpdate = DateTime.MinValue, _timeOfPreviousUpdate = DateTime.Now;

        private double _actualDownloadedUnits;
        private double _totalDownloadUnits;
        private readonly DownloadSpeedString _downloadSpeedString = new DownloadSpeedString();
        private System.Timers.Timer _timer;
        private double _downloadSpeed = 0;
        private double _currentProgressValue = 0;
        private double _previousProgress = 0;
        private double _previousUpdateValue = 0;
        private double _previousDownloadedUnits = 0;
    }
}
