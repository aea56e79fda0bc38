/*
 * Builds and runs the service's agents. Initialize sets up file tracing only when the license
 * manager enables logging, then builds the agent list, which Start and Stop walk in the same
 * order. Initialize must run first; if it throws before the list is built, Agents stays null and
 * later Start or Stop calls fail inside their own catch blocks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using mireTec.Shared;
using mireTec.Shared.Interfaces;
using System.Diagnostics;
using mireTec.Shared.LicenseManagement;
using mireTec.Converter.Agent;
using mireTec.DlnaDownloader.Agent;

namespace mireTec.Service
{
    public class Loader
    {
        /// <summary>
        /// Null until Initialize reaches its assignment; after that it holds exactly two agents.
        /// </summary>
        private List<IServiceAgent> Agents { get; set; }
        public string ServiceName { get; private set; }

        public Loader(string serviceName)
        {
            this.ServiceName = serviceName;
        }

        public void Initialize()
        {
            try
            {
                if (LicenseManager.Instance.LoggingEnabled)
                {
                    Logger.TraceSwitch.Level = LicenseManager.Instance.TraceLevel;
                    Trace.AutoFlush = true;

                    FileInfo logFileInfo = new FileInfo(Utility.LogFilePath);

                    // Ensure the directory exists
                    if (!logFileInfo.Directory.Exists)
                    {
                        logFileInfo.Directory.Create();
                    }

                    // Setup file logging
                    TextWriterTraceListener listener = new TextWriterTraceListener(Utility.LogFilePath);
                    // The suffix on the service name gives the listener its own name in the
                    // Trace.Listeners collection.
                    listener.Name = this.ServiceName + "Trace";
                    Trace.Listeners.Add(listener);
                }

                Agents = new List<IServiceAgent>
                {
                    new Converter.Agent.Agent(),
                    new DlnaDownloader.Agent.Agent()
                };
            }
            catch (Exception ex)
            {
                Utility.EmergencyWriteEventLog(ex.Message);
                Logger.TraceErr(ex);
            }
        }

        public bool Start()
        {
            bool success = true;
            try
            {
                // The first agent that throws ends the loop: earlier agents stay started, later
                // ones never start, and the method returns false.
                foreach (IServiceAgent agent in Agents)
                {
                    agent.Start();
                    Logger.TraceInfo("Agent {0} started.", agent.Name);
                }
            }
            catch (Exception ex)
            {
                Utility.EmergencyWriteEventLog(ex.Message);
                Logger.TraceErr(ex);
                success = false;
            }
            return success;
        }

        public void Stop()
        {
            try
            {
                // Agents stop in start order, and one failure skips stopping every agent after it.
                foreach (IServiceAgent agent in Agents)
                {
                    agent.Stop();
                    Logger.TraceInfo("Agent {0} stopped.", agent.Name);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }
    }
}
