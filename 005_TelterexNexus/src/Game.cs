/*
 * Starts, watches and stops the external game process. Launch either opens Url through the shell
 * or runs Executable from WorkingDirectory. With BackgroundProcessName set, Launch first kills
 * processes of that name and then runs a copy of the executable under that name in the same
 * folder; the copy is deleted when the process exits. A one-second timer and the Running getter
 * poll the process while WatchForCrashes is on. GameExited raises GameCrashed on InvokeTarget's
 * thread unless Shutdown has set m_bShuttingDown first. Changing Executable or WorkingDirectory
 * while the game runs restarts it.
 */
using System;
using System.Timers;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Telterex.Framework;
using System.Windows.Forms;

namespace Telterex.Nexus
{
    class Game
    {
        private string m_sExecutable         = string.Empty;
        /// <summary>
        /// The file actually started: either m_sExecutable itself or the renamed copy.
        /// </summary>
        private string m_sRunningExecutable  = string.Empty;

        private Process m_Process = new Process();
        private DateTime m_ExeTimestamp;
        
        /// <summary>
        /// Set by a successful Launch and cleared by Shutdown; UpdateStatus clears it only when
        /// WatchForCrashes is on, so with watching off it stays true after the game exits until
        /// Shutdown.
        /// </summary>
        private bool m_bRunning;

        /// <summary>
        /// Tells GameExited whether the exit was requested or a crash; Launch clears it before each
        /// start, and GameExited clears it after use.
        /// </summary>
        private bool m_bShuttingDown;

        /// <summary>
        /// Polls every 1000 ms (set in the constructor); enabled on launch and disabled by
        /// UpdateStatus once the exit is seen. Elapsed is raised on a thread pool thread.
        /// </summary>
        private System.Timers.Timer m_tmrStatusUpdate = new System.Timers.Timer();

        public event EventHandler GameCrashed;

        /// <summary>
        /// Control whose thread receives GameCrashed; when it is null the event is not raised.
        /// </summary>
        public Control InvokeTarget
        {
            get;
            set; 
        }

        /// <summary>
        /// Empty means Executable is run as it is.
        /// </summary>
        public string BackgroundProcessName 
        {
            get;
            set; 
        }

        /// <summary>
        /// Stored on the current Process's StartInfo; Launch reuses that StartInfo for each new
        /// Process, so the value carries over.
        /// </summary>
        public string Arguments
        {
            get
            {
                return m_Process.StartInfo.Arguments;
            }
            set
            {
                m_Process.StartInfo.Arguments = value;
            }
        }

        /// <summary>
        /// When non-empty, Launch uses this instead of Executable and WorkingDirectory.
        /// </summary>
        public string Url
        {
            get;
            set;
        }
        
        public string Executable
        {
            get
            {
                return m_sExecutable;
            }
            set
            {
                if (m_sExecutable != value)
                {
                    m_sExecutable = value;
                    // Restarts the game only when it is running; otherwise the next Launch picks
                    // up the new value.
                    RefreshRunningProcess();
                }
            }
        }

        public string WorkingDirectory
        {
            get
            {
                return m_Process.StartInfo.WorkingDirectory;
            }
            set
            {
                if (m_Process.StartInfo.WorkingDirectory != value)
                {
                    m_Process.StartInfo.WorkingDirectory = value;
                    RefreshRunningProcess();
                }
            }
        }
        

        public bool Running
        {
            get
            {
                // Polls first, so a watched game that has exited reports false without waiting for
                // the timer.
                UpdateStatus();
                return m_bRunning;
            }
        }

        public bool WatchForCrashes
        {
            get;
            set;
        }

        public Game()
        {
            m_Process.Exited += new EventHandler(GameExited);
            // Default arguments; NexusFramework's Init replaces them with its own, which end in
            // "-Nexus" and the port.
            m_Process.StartInfo.Arguments = "-Nexus";
            m_tmrStatusUpdate.Elapsed += new ElapsedEventHandler(m_tmrStatusUpdate_Elapsed);
            m_tmrStatusUpdate.Interval = 1000;
        }

        /// <summary>
        /// Returns false when the game is already running, when neither Url nor both Executable and
        /// WorkingDirectory are set, when the executable file is missing, or when any step throws
        /// (logged as a warning).
        /// </summary>
        public bool Launch()
        {
            if (Running == false)
            {
                if (String.IsNullOrEmpty(Url) == false)
                {
                    // Process.Start with a Url goes through the shell and can return null; in that
                    // case Launch still returns true, but m_bRunning stays false and nothing is
                    // watched.
                    Process linkProcess = System.Diagnostics.Process.Start(Url);
                    if (linkProcess != null)
                    {
                        linkProcess.EnableRaisingEvents = true;
                        linkProcess.Exited += new EventHandler(GameExited);
                        m_Process = linkProcess;
                        m_bRunning = true;
                        m_tmrStatusUpdate.Enabled = true;
                    }
                    return true;
                }
                else if (String.IsNullOrEmpty(Executable) == false && String.IsNullOrEmpty(WorkingDirectory) == false)
                {
                    try
                    {
                        if (File.Exists(m_sExecutable) == false)
                        {
                            return false;
                        }

                        m_ExeTimestamp = File.GetLastWriteTime(m_sExecutable);
                

                        if (String.IsNullOrEmpty(BackgroundProcessName))
                        {
                            m_sRunningExecutable = m_sExecutable;
                        }
                        else
                        {
                            // Each process of that name gets up to four kill attempts, 250 ms
                            // apart; one that still cannot be killed is left running.
                            Process[] processes = Process.GetProcessesByName(BackgroundProcessName);
                            foreach (Process p in processes)
                            {
                                for (uint uiAttempts = 0; uiAttempts < 4; )
                                {
                                    try
                                    {
                                        p.Kill();
                                        break;
                                    }
                                    catch
                                    {
                                        ++uiAttempts;
                                        Thread.Sleep(250);
                                    }
                                }
                            }

                            // Removes the file name to keep the folder and appends the new name;
                            // for example "dir\game.exe" with "GameBg" becomes "dir\GameBg.exe".
                            m_sRunningExecutable = m_sExecutable.Replace(Path.GetFileName(m_sExecutable), "") + BackgroundProcessName + ".exe";

                            uint uiRetry = 0;
                            // Up to five delete attempts, sleeping 100 ms after each failure, for
                            // a copy left over from an earlier run; if the copy still exists,
                            // File.Copy throws and the catch below reports it.
                            while (File.Exists(m_sRunningExecutable) && uiRetry < 5)
                            {
                                try
                                {
                                    ++uiRetry;
                                    File.Delete(m_sRunningExecutable);
                                }
                                catch
                                {
                                    Thread.Sleep(100);
                                }
                            }

                            File.Copy(m_sExecutable, m_sRunningExecutable);
                        }

                        // Mono can raise a restarted Process object's Exited for the process that
                        // ran before (and then none for the new one), so each start gets a new one.
                        m_Process.Exited -= new EventHandler(GameExited);
                        m_Process = new Process { StartInfo = m_Process.StartInfo, EnableRaisingEvents = true };
                        m_Process.Exited += new EventHandler(GameExited);
                        // Cleared before the start, so a crash of this run is reported even when
                        // the previous run was shut down on request.
                        m_bShuttingDown = false;
                        m_Process.StartInfo.FileName = m_sRunningExecutable;

                        if (m_Process.Start())
                        {
                            m_bRunning = true;
                            m_tmrStatusUpdate.Enabled = true;
                            return true;
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(BackgroundProcessName) == false)
                            {
                                // Removes the copy when the start fails.
                                File.Delete(m_sRunningExecutable);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorHandling.Error(e, "Error launching game.", ErrorLevel.Warning);
                    }
                }
            }
            return false;
        }

        public void Shutdown()
        {
            // Does nothing when the game is not running. A failed kill is logged and retried, up
            // to five attempts; a successful kill waits for the exit before the loop ends.
            if (Running)
            {
                // Set before killing, so GameExited treats this exit as requested and raises no
                // GameCrashed.
                m_bShuttingDown = true;
                if (m_Process != null)
                {
                    for (uint uiAttempts = 0; m_Process.HasExited == false && uiAttempts < 5; ++uiAttempts)
                    {
                        try
                        {
                            m_Process.Kill();
                            m_Process.WaitForExit();
                        }
                        catch (Exception e)
                        {
                            ErrorHandling.Error(e, ErrorLevel.Message);
                            continue;
                        }
                        break;
                    }
                }
                // Cleared even when every kill attempt failed.
                m_bRunning = false;
            }
        }

        /// <summary>
        /// Shutdown followed by Launch applies the new settings to a running game.
        /// </summary>
        private void RefreshRunningProcess()
        {
            if (Running)
            {
                Shutdown();
                Launch();
            }
        }

        /// <summary>
        /// Process raises this on a thread pool thread. It deletes the copy and then raises
        /// GameCrashed through the posting SafeInvoke overload.
        /// </summary>
        private void GameExited(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(BackgroundProcessName) == false)
            {
                if (File.Exists(m_sRunningExecutable))
                {
                    File.Delete(m_sRunningExecutable);                
                }
            }

            if (m_bShuttingDown == false && GameCrashed != null)
            {
                SafeInvoke(GameCrashed, this, EventArgs.Empty);
            }
            m_bShuttingDown = false;
        }

        private void m_tmrStatusUpdate_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            
            // Polls only while the game is marked running and WatchForCrashes is on; an exception
            // from HasExited is logged and counted as an exit.
            if (m_bRunning && WatchForCrashes)
            {               
                try
                {                    
                    m_bRunning = (m_Process.HasExited == false);
                }
                catch (Exception e)
                {
                    ErrorHandling.Error(e, ErrorLevel.Message);
                    m_bRunning = false;
                }

                if (m_bRunning == false)
                {
                    m_tmrStatusUpdate.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs the delegate synchronously on the target's UI thread (the overload with arguments,
        /// which reports a crash from the process's exit thread, posts it instead, so a restart from
        /// the handler does not wait on that thread). Returns false, without running it, when there
        /// is no target, the target is disposed, or its handle is not yet created.
        /// </summary>
        protected bool SafeInvoke(Delegate d)
        {
            // Copied to a local, so the null check and the call use the same control even if the
            // property is changed on another thread.
            Control target = InvokeTarget;
            if (target != null)
            {
                try
                {
                    target.Invoke(d);
                    return true;
                }
                catch (ObjectDisposedException e)
                {
                    ErrorHandling.Error(e, ErrorLevel.Message);
                }
                catch (InvalidOperationException e)
                {
                    ErrorHandling.Error(e, "An invoke target was assigned before its window handle had been created.\nDo not assign a control as an invoke target in that controls constructor!", ErrorLevel.Error);
                }
            }

            return false;
        }

        protected bool SafeInvoke(Delegate d, params object[] args)
        {
            Control target = InvokeTarget;
            if (target != null)
            {
                try
                {
                    target.BeginInvoke(d, args);
                    return true;
                }
                catch (ObjectDisposedException e)
                {
                    ErrorHandling.Error(e, ErrorLevel.Message);
                }
                catch (InvalidOperationException e)
                {
                    ErrorHandling.Error(e, "An invoke target was assigned before its window handle had been created.\nDo not assign a control as an invoke target in that controls constructor!", ErrorLevel.Error);
                }
            }

            return false;
        }
    }
}
