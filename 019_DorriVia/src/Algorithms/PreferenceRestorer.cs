/*
 * Resets stored preferences by finding every concrete PreferenceRestorer subclass in the loaded
 * assemblies. It calls Reset or ResetDoNotAsk on a fresh instance of each.
 */
using Sage;
using Sage.Platform.EventLogging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace DorriVia.Algorithms
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    // Public only so that the application can reset its preferences. Do not use this from developer code.
    public abstract class PreferenceRestorer
    {
        /// <summary>   
        /// Resets the preferences handled by every available restorer to their default state.
        /// </summary>

        public static void ResetAll()
        {
            foreach (PreferenceRestorer restorer in GetRestorers())
            {
                restorer.Reset();
            }
        }

        public static void ResetDoNotAskAll()
        {
            foreach (PreferenceRestorer restorer in GetRestorers())
            {
                restorer.ResetDoNotAsk();
            }
        }

        public abstract void Reset();

        public abstract void ResetDoNotAsk();

        /// <summary>
        /// Assemblies are scanned on each call, so restorers in assemblies not yet loaded are
        /// missed, and every reset creates new instances.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Only log catchable exceptions.")]
        
        private static IList<PreferenceRestorer> GetRestorers()
        {
            var retVal = new List<PreferenceRestorer>();

            Type forms = typeof(PreferenceRestorer);

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    foreach (Type candidate in assembly.GetTypes())
                    {
                        if (candidate.IsClass
                            && !candidate.IsAbstract
                            && forms.IsAssignableFrom(candidate))
                        {
                            // Activator.CreateInstance needs a public parameterless constructor on
                            // the subclass.
                            retVal.Add((PreferenceRestorer)Activator.CreateInstance(candidate));
                        }
                    }
                }
                catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
                {
                    // A catchable failure, such as GetTypes throwing, is logged and the scan moves
                    // on. Restorers already added from that assembly stay, and its remaining types
                    // are skipped.
                    EventLogger.WriteException(ex);
                }
            }

            return retVal;
        }
    }

}
