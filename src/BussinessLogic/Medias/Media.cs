/*
 * Media descriptions in a small inheritance chain: Media carries id, name, description, path and
 * type, Audio adds a duration, and Video extends Audio with screenshot paths, so every Video also
 * has a Duration.
 */
using System;
using System.Collections.Generic;

namespace ZalroLor.Core.BussinessLogic.Medias
{
    public class Media
    {
        private Guid id;
        private string name;
        private string description;
        private string path;
        private MediaType type;

        public Guid MediaID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public MediaType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class Audio : Media
    {
        /// <summary>
        /// Defaults to 0; this code sets no unit for it.
        /// </summary>
        private float duration;

        /// <summary>
        /// Media uzunluğu
        /// </summary>
        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }
    }

    public class Video : Audio
    {
        /// <summary>
        /// Null until assigned, so callers must create the list before adding paths.
        /// </summary>
        private List<string> screenShotPaths;

        public List<string> ScreenShotPaths
        {
            get { return screenShotPaths; }
            set { screenShotPaths = value; }
        }
    }
}
