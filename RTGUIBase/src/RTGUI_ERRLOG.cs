/*
 * Plain record for one error report, holding user, version, integer time, exception type, message,
 * method and stack text, with no logic.
 */
namespace RTGUIBase
{
    public class RTGUI_ERRLOG
    {
        public string user { get; set; }
        public string winVersion { get; set; }
        public string guiVersion { get; set; }
        public int time { get; set; }
        public string exceptionType { get; set; }
        public string errInfo { get; set; }
        public string errMethod { get; set; }
        public string stackMsg { get; set; }
    }
}
