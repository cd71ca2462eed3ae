/*
 * Static helper that builds HTML help pages. Load must run first: it creates the IPDD instance and
 * reads an HTML template, CSS and JS from an XML folder next to the data file. It also sets
 * IsReadyToUse only when the conspect directory exists. GetHtmlForItems and GetComments then put
 * IPDD output or comment text into the template. Until Load succeeds they fall back to plain text:
 * comma-joined ids or the comment unchanged.
 */
using CommunicationsClasses.Others;
using IPDDLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CustomWpfControls.Html
{
    public class PddDownloader
    {
        private static IPDDLib.IPDD _ipdd;
        private static string _htmlTemplate;
        private static string _htmlCss;
        private static string _htmlJs;
        public static bool IsReadyToUse { get; private set; }
        public static string ConspectPath { get; private set; }
        private static string PDDPath { get; set; }

        private static string _loadedPath;

        public static void Load(string conspectPath, string pathToPdd)
        {
            try
            {
                // State is reset first, so a failed reload leaves nothing from an earlier load.
                IsReadyToUse = false;
                ConspectPath = _loadedPath = string.Empty;
                _ipdd = null;
                _htmlTemplate = null;
                _htmlCss = null;
                _htmlJs = null;

                var baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var fullConspectPath = Path.Combine(baseDir, conspectPath);
                // Takes the parent of the data file's folder; for pathToPdd "A\B\f" this gives
                // baseDir\A. The XML folder and IPDD root are resolved from there.
                var parentDir = Path.GetDirectoryName(Path.GetDirectoryName(Path.Combine(baseDir, pathToPdd)));
                PDDPath = parentDir;
                _ipdd = new IPDDLib.IPDD(parentDir, Path.GetFileName(pathToPdd), parentDir, true);

                _htmlTemplate = File.ReadAllText(Path.Combine(parentDir, @"XML\HelpPDDTemplate.html"));
                _htmlCss = File.ReadAllText(Path.Combine(parentDir, @"XML\HelpPDD.css"));
                _htmlJs = File.ReadAllText(Path.Combine(parentDir, @"XML\HelpPDD.js"));

                // A missing conspect directory keeps IsReadyToUse false even though IPDD and the
                // template loaded.
                if (Directory.Exists(fullConspectPath))
                {
                    IsReadyToUse = true;
                    ConspectPath = _loadedPath = fullConspectPath;
                }
            }
            catch (Exception e)
            {
                // An exception midway can leave _ipdd set while the template is null; GetHtml then
                // returns its input unwrapped.
                _loadedPath = string.Empty;
                Log.WriteException(e);
            }
        }

        public static string GetHtmlForItems(List<string> ids)
        {
            // Fallback text is the ids joined by commas, e.g. ["1.2","3"] gives "1.2,3"; a failing
            // GetPDDHTML returns the same.
            if (_ipdd == null)
                return string.Join(",", ids);
            try
            {
                var items = _ipdd.GetPDDHTML(ids);
                return GetHtml(items);
            }
            catch (Exception)
            {
                return string.Join(",", ids);
            }
        }

        public static string GetComments(string val)
        {
            // Before Load (or after it failed early) the value is returned as is, null included.
            if (_ipdd == null)
                return val;

            if (!string.IsNullOrEmpty(val))
            {
                var baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                val = val.Replace("PDD/", "file:///" + Path.Combine(baseDir, "PDD/")).Replace("\\", "/");
                return GetHtml(val);
            }
            
                
            return string.Empty;
        }

        private static string GetHtml(string val)
        {
            if (_htmlTemplate == null)
                return val ?? string.Empty;

            if (!string.IsNullOrEmpty(val))
            {
                // CSS goes in first, then the body, then the JS, so a JS marker appearing inside
                // the body text would also be replaced.
                return _htmlTemplate
                    .Replace("/*common.css*/", _htmlCss)
                    .Replace("/*boby.html*/", val)
                    .Replace("/*common.js*/", _htmlJs);
            }

            return string.Empty;
        }
    }
}
