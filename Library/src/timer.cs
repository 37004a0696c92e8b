/*
 * Designer component built on the WinForms Timer that describes an rtgui timer and emits C code
 * for it: a pointer-declaration fragment, a create-and-start block with flags, and an empty
 * timeout callback stub. Each new instance takes the name "timerN" from a static counter shared by
 * all instances and builds its default callback name from that name. Saving and restoring go
 * through GetObjectData and the (SerializationInfo, StreamingContext) constructor, which use the
 * same string keys for the name, time, callback name and six flags.
 */
using RTGUIBase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
namespace Library
{
    /// <summary>
    /// 时钟触发控件(对应 rtgui_timer)
    /// </summary>
    [Serializable()]
    [ToolboxBitmap(typeof(System.Windows.Forms.Timer))]
    public class timer : System.Windows.Forms.Timer, rtgui_widget, ISerializable
    {
        /// <summary>
        /// Counter behind default names: the first instance is timer1, the next timer2, and so on;
        /// it is only ever incremented.
        /// </summary>
        private static int id = 1;

        private System.ComponentModel.IContainer components;

        public timer()
        {
            InitializeComponent();
            this.Name = "timer" + id;
            id++;
            // New timers are periodic by default; every other flag starts false.
            this.TIMER_FLAG_PERIODIC = true;
            // For example, the third timer created gets "timer3_timeout"; later changes to Name do
            // not update this.
            this.timeout_func = this.Name + "_timeout";
        }

        public timer(SerializationInfo info, StreamingContext context)
            : this()
        {
            this.time = (string)info.GetValue("time", typeof(string));
            // Name is restored after this() has already used up an id and built the default
            // callback name from the new name, so the saved callback name is restored as well.
            this.Name = (string)info.GetValue("Name", typeof(string));
            this.Timeout_func = (string)info.GetValue("Timeout_func", typeof(string));
            this.TIMER_FLAG_DEACTIVATED = (bool)info.GetValue("TIMER_FLAG_DEACTIVATED", typeof(bool));
            this.TIMER_FLAG_ACTIVATED = (bool)info.GetValue("TIMER_FLAG_ACTIVATED", typeof(bool));
            this.TIMER_FLAG_ONE_SHOT = (bool)info.GetValue("TIMER_FLAG_ONE_SHOT", typeof(bool));
            this.TIMER_FLAG_PERIODIC = (bool)info.GetValue("TIMER_FLAG_PERIODIC", typeof(bool));
            this.TIMER_FLAG_HARD_TIMER = (bool)info.GetValue("TIMER_FLAG_HARD_TIMER", typeof(bool));
            this.TIMER_FLAG_SOFT_TIMER = (bool)info.GetValue("TIMER_FLAG_SOFT_TIMER", typeof(bool));
        }

        public String Name
        {
            get;
            set;
        }

        private string timeout_func = "timeout";

        /// <summary>
        /// 0	定时器事件函数名称
        /// </summary>
        [Category("事件")]
        [Description("事件回调函数，可处理控件所有事件")]
        public string Timeout_func
        {
            get
            {
                return timeout_func;
            }
            set
            {
                // Null or empty input is ignored and the previous name is kept. A whitespace-only
                // name is accepted, but getEventCode then writes no stub because it trims the
                // name.
                if (value == null || value == string.Empty)
                {
                    return;
                }
                timeout_func = value;
            }
        }

        /// <summary>
        /// 1	if this flag is set, the timer is deactivated
        /// </summary>
        [Category("控制")]
        [Description("是否为非活动")]
        public bool TIMER_FLAG_DEACTIVATED { get; set; }

        /// <summary>
        /// 2	if this flag is set, the timer is activated
        /// </summary>
        [Category("控制")]
        [Description("是否为活动")]
        public bool TIMER_FLAG_ACTIVATED { get; set; }

        /// <summary>
        /// 4	one shot timer
        /// </summary>
        [Category("控制")]
        [Description("是否为只触发一次")]
        public bool TIMER_FLAG_ONE_SHOT { get; set; }

        /// <summary>
        /// 8	periodic timer
        /// </summary>
        [Category("控制")]
        [Description("是否为连续触发")]
        public bool TIMER_FLAG_PERIODIC { get; set; }
        /// <summary>
        /// 16    hard real-time timer
        /// </summary>
        [Category("控制")]
        [Description("是否为硬件timer")]
        public bool TIMER_FLAG_HARD_TIMER { get; set; }

        /// <summary>
        /// 32    soft real-time timer
        /// </summary>
        [Category("控制")]
        [Description("是否为软件timer")]
        public bool TIMER_FLAG_SOFT_TIMER { get; set; }

        /// <summary>
        /// The string is inserted verbatim as the first argument of rtgui_timer_create, so it may
        /// hold a C expression rather than a number.
        /// </summary>
        private string tim = "RT_TICK_PER_SECOND"; //设置定时器定时时间，单位为 RT_TICK_PER_SECOND。

        /// <summary>
        /// 3	设置定时器定时时间
        /// </summary>
        [Category("数据")]
        [Description("设置定时器定时时间")]
        public string time
        {
            get
            {
                return tim;
            }
            set
            {
                tim = value;
            }
        }

        /// <summary>
        /// 获取定时器的事件代码(对应每个控件的回调函数)
        /// </summary>
        /// <param name="strbuilder">生成过程中的字符流</param>
        /// <returns>生成的字符流</returns>
        public StringBuilder getEventCode(StringBuilder strbuilder)
        {
            // The stub is written only when the callback name has non-whitespace characters;
            // otherwise the builder is returned unchanged.
            if (timeout_func != null && timeout_func.Trim() != string.Empty)
            {
                strbuilder.Append(Environment.NewLine + Environment.NewLine + "/**" + Environment.NewLine);
                strbuilder.Append(string.Format("* @function name :{0}", timeout_func) + Environment.NewLine);
                strbuilder.Append("* @param : *timer: rtgui_timer pointer" + Environment.NewLine);
                strbuilder.Append("* @param : *parameter: event pointer" + Environment.NewLine);
                strbuilder.Append("* @return : void" + Environment.NewLine);
                strbuilder.Append(string.Format("* @note :the timeout function of {0}", Name) + Environment.NewLine);
                strbuilder.Append("**/" + Environment.NewLine);
                strbuilder.Append("static void " + timeout_func + "(struct rtgui_timer *timer, void *parameter)" + Environment.NewLine);
                strbuilder.Append("{" + Environment.NewLine);
                strbuilder.Append("/* add your code here */" + Environment.NewLine + Environment.NewLine);
                strbuilder.Append("}" + Environment.NewLine);
            }
            return strbuilder;
        }

        /// <summary>
        /// 获取头文件代码
        /// </summary>
        /// <param name="strbuilder">生成过程中的字符流</param>
        /// <returns>生成的字符流</returns>
        public StringBuilder getHeaderCode(StringBuilder strbuilder, int index)
        {
            // Index 0 starts the declaration with its type and later indexes append ",*Name". For
            // timer1 and timer2 this gives "rtgui_timer_t *timer1,*timer2". No semicolon is
            // written here.
            if (index == 0)
            {
                strbuilder.Append(Environment.NewLine + "rtgui_timer_t *" + Name);
            }
            else
            {
                strbuilder.Append(",*" + Name);

            }
            return strbuilder;
        }

        /// <summary>
        /// 获取源码创建代码
        /// </summary>
        /// <param name="parent">父控件名称</param>
        /// <returns>生成的字符流</returns>
        public StringBuilder getCreateCode(string parent)
        {
            StringBuilder strbuilder = new StringBuilder();
            string line = string.Empty;
            strbuilder.Append(Environment.NewLine + string.Format("/* {0} Create */", this.Name) + Environment.NewLine);
            strbuilder.Append("{" + Environment.NewLine);
            // Flags are joined in this fixed order of the if statements, not in the order of their
            // bit values in the summaries.
            string flags = "RT_NULL";
            if (TIMER_FLAG_DEACTIVATED)
            {
                flags += "|RT_TIMER_FLAG_DEACTIVATED";
            }
            if (TIMER_FLAG_ACTIVATED)
            {
                flags += "|RT_TIMER_FLAG_ACTIVATED";
            }
            if (TIMER_FLAG_PERIODIC)
            {
                flags += "|RT_TIMER_FLAG_PERIODIC";
            }
            if (TIMER_FLAG_ONE_SHOT)
            {
                flags += "|RT_TIMER_FLAG_ONE_SHOT";
            }
            if (TIMER_FLAG_HARD_TIMER)
            {
                flags += "|RT_TIMER_FLAG_HARD_TIMER";
            }
            if (TIMER_FLAG_SOFT_TIMER)
            {
                flags += "|RT_TIMER_FLAG_SOFT_TIMER";
            }
            // When any flag was added, the leading "RT_NULL|" (8 characters) is removed; plain
            // "RT_NULL" is 7 characters and stays. For example, periodic plus soft becomes
            // "RT_TIMER_FLAG_PERIODIC|RT_TIMER_FLAG_SOFT_TIMER".
            if (flags.Length > 7)
            {
                flags = flags.Substring(8, flags.Length - 8);
            }
            // Arguments in order: the time expression, the flags, the callback name and the parent
            // string; a start call for the same timer follows straight after.
            line = this.Name + string.Format("=rtgui_timer_create({0},{1},{2},{3});", this.time, flags, Timeout_func, parent) + Environment.NewLine;
            strbuilder.Append(line);
            line = string.Format("rtgui_timer_start({0});", this.Name) + Environment.NewLine;
            strbuilder.Append(line);
            strbuilder.Append("}");
            return strbuilder;
        }

        /// <summary>
        /// Keys must match the GetValue names read by the deserializing constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("time", this.time);
            info.AddValue("Timeout_func", this.Timeout_func);
            info.AddValue("TIMER_FLAG_DEACTIVATED", this.TIMER_FLAG_DEACTIVATED);
            info.AddValue("TIMER_FLAG_ACTIVATED", this.TIMER_FLAG_ACTIVATED);
            info.AddValue("TIMER_FLAG_ONE_SHOT", this.TIMER_FLAG_ONE_SHOT);
            info.AddValue("TIMER_FLAG_PERIODIC", this.TIMER_FLAG_PERIODIC);
            info.AddValue("TIMER_FLAG_HARD_TIMER", this.TIMER_FLAG_HARD_TIMER);
            info.AddValue("TIMER_FLAG_SOFT_TIMER", this.TIMER_FLAG_SOFT_TIMER);
        }

        public string getName
        {
            get
            {
                return this.Name;
            }

        }

        /// <summary>
        /// A fixed type name, the same for every instance.
        /// </summary>
        public string getType
        {
            get { return "timer"; }
        }

        /// <summary>
        /// Disposes the container created in InitializeComponent before the base Timer cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
