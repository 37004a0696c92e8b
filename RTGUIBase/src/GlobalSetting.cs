/*
 * Holds one process-wide set of project and editor settings, reached through the static Settings
 * property, with most public properties marked as XML attributes for serialization. The path
 * helpers join ProjectPath with a folder name that is ProjectParentName when it is set and
 * ProjectName otherwise. Only getCodeFileDirectory creates its folder on disk. Save writes a
 * Settings element holding just the project name into a caller-supplied XmlDocument.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace RTGUIBase
{ 
    [Serializable]
    public class GlobalSetting
    {
        private const string ExtensionName = ".rtprj";
        public const string Version = "1.3.1";

        /// <summary>
        /// Created when the type loads; assigning Settings replaces the instance, and every later
        /// reader of Settings sees the new one.
        /// </summary>
        static GlobalSetting settings = new GlobalSetting();
        public static GlobalSetting Settings { get => settings; set => settings = value; }

        string projectname = string.Empty;
        string projectPath = string.Empty;
        /// <summary>
        /// Default window width and height, 480 by 272, which setDefaultWinSize changes together.
        /// </summary>
        int defaultWinWidth = 480;
        int defaultWinHeight = 272;

        [XmlAttribute]
        public string ProjectName
        {
            get { return projectname; }
            set { projectname = value; }
        }
        [XmlAttribute]
        public string ProjectPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }
        [XmlAttribute]
        public int DefaultWinWidth
        {
            get { return defaultWinWidth; }
            set { defaultWinWidth = value; }
        }
        [XmlAttribute]
        public int DefaultWinHeight
        {
            get { return defaultWinHeight; }
            set { defaultWinHeight = value; }
        }
        [XmlAttribute]
        public int EditorFontSize { get; set; } = 14;
        ColorFormat defaultColorFormat = ColorFormat.RGB888;
        [XmlAttribute]
        public ColorFormat DefaultColorFormat { get => defaultColorFormat; set => defaultColorFormat = value; }
        RTGUI_FONT defaultFont = RTGUI_FONT.FONT16;
        [XmlAttribute]
        public RTGUI_FONT DefaultFont { get => defaultFont; set => defaultFont = value; }
        string defaultImageFormat = ".bmp";
        [XmlAttribute]
        public string DefaultImageFormat { get => defaultImageFormat; set => defaultImageFormat = value; }

        string codeFileDir = "Source";
        string resFileDir = "Resource";

        [XmlAttribute]
        public string DefaultPictureRecPath { get; set; } = string.Empty;
        /// <summary>
        /// Creates the Source folder if it is missing, so callers can write into it directly;
        /// ProjectPath "work" and ProjectName "demo" with no parent give work/demo/Source.
        /// </summary>
        public string getCodeFileDirectory()
        {
            string codeDir = Path.Combine(ProjectPath, GetProjectFolderName(), codeFileDir);
            if (!Directory.Exists(codeDir))
            {
                Directory.CreateDirectory(codeDir);
            }
            return codeDir;
        }
        /// <summary>
        /// Unlike getCodeFileDirectory, this does not create the folder.
        /// </summary>
        public string getResourceFileDirectory()
        {
            return Path.Combine(ProjectPath, GetProjectFolderName(), resFileDir);
        }
        
        public string getFullProjectPath()
        {
            return Path.Combine(ProjectPath, GetProjectFolderName());
        }
        public string getProjectFullName()
        {
            // With the same example values this gives work/demo/demo.rtprj.
            return Path.Combine(ProjectPath, GetProjectFolderName(), ProjectName + ExtensionName);
        }
        
        public void setDefaultWinSize(int w, int h)
        {
            DefaultWinWidth = w;
            DefaultWinHeight = h;
        }
        public string PictureRecPath()
        {
            // Uses a lowercase "resource" folder nested under ProjectName inside the project
            // folder, so it differs from getResourceFileDirectory; parent "group" and name "demo"
            // give work/group/demo/resource.
            return Path.Combine(ProjectPath, GetProjectFolderName(), ProjectName, "resource");
        }
        public string getFullProjectResourcePath()
        {
            return Path.Combine(ProjectPath, GetProjectFolderName(), ProjectName);
        }
        /// <summary>
        /// A null or empty parent name falls back to ProjectName.
        /// </summary>
        private string GetProjectFolderName()
        {
            if (!string.IsNullOrEmpty(ProjectParentName))
            {
                return ProjectParentName;
            }
            return ProjectName;
        }
        [XmlAttribute]
        public string ProjectParentName { get; set; } = string.Empty;

        [XmlAttribute]
        public string Language { get; set; } = "Chinese";

        /// <summary>
        /// The comparison is exact and case-sensitive.
        /// </summary>
        public bool IsChinese => Language == "Chinese";

        /// <summary>
        /// Without XmlAttribute, XmlSerializer writes this as a child element rather than an
        /// attribute.
        /// </summary>
        public string LanguageXml { get; set; }

        public void Save(System.Xml.XmlDocument doc)
        {
            var rootEle = doc.CreateElement("Settings");
            var projectName = doc.CreateElement("ProjectName");
            var textNode = doc.CreateTextNode(ProjectName);
            rootEle.AppendChild(projectName);
            projectName.AppendChild(textNode);
            (doc.DocumentElement ?? (System.Xml.XmlNode)doc).AppendChild(rootEle);
        }
    }
}
