/*
 * Gathers the designer's user-facing text in one place. Nested classes, grouped by the window or
 * feature that shows them, expose static read-only properties that return Chinese or English text
 * depending on RTGUIBase.GlobalSetting.Settings.IsChinese at the moment they are read. Nothing is
 * cached, so a language switch appears on the next read. The nested MessageBox class wraps
 * System.Windows.Forms.MessageBox with a localized caption and a fixed icon, and callers pass the
 * message, often one of these strings. Texts holding {0} are format patterns that callers fill
 * with string.Format.
 */
using System;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// 错误信息类
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// Shares its name with the WinForms class, so inside ErrorInfo the bare name MessageBox
        /// means this nested type, which has no Show method; each wrapper therefore writes
        /// System.Windows.Forms.MessageBox in full to reach the real dialog.
        /// </summary>
        public class MessageBox
        {
            /// <summary>
            /// 统一系统消息框
            /// </summary>
            public static void MsgSysInfo(String msg)
            {
                // Only an OK button is offered, so no result is returned; the caption follows the
                // language setting while the icon stays Information.
                System.Windows.Forms.MessageBox.Show(msg, RTGUIBase.GlobalSetting.Settings.IsChinese ? "系统提示" : "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            /// <summary>
            /// Same shape as MsgSysInfo but with the Error icon and an error caption; with only an
            /// OK button there is no result to return.
            /// </summary>
            public static void MsgSysErr(String msg)
            {
                System.Windows.Forms.MessageBox.Show(msg, RTGUIBase.GlobalSetting.Settings.IsChinese ? "系统错误" : "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            /// <summary>
            /// Returns DialogResult.OK or DialogResult.Cancel; closing the box with Esc or the
            /// close button also gives Cancel, so callers should test for OK to go ahead.
            /// </summary>
            public static DialogResult MsgSysOkCancel(String msg)
            {
                return System.Windows.Forms.MessageBox.Show(msg, RTGUIBase.GlobalSetting.Settings.IsChinese ? "系统提示" : "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            }
            /// <summary>
            /// Returns DialogResult.Yes or DialogResult.No; the Chinese caption is the same as the
            /// information box, while the English caption reads Question.
            /// </summary>
            public static DialogResult MsgSysYesNo(String msg)
            {
                return System.Windows.Forms.MessageBox.Show(msg, RTGUIBase.GlobalSetting.Settings.IsChinese ? "系统提示" : "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

       
        /// <summary>
        /// 创建错误信息类，关于代码生成的内容
        /// </summary>
        public class CreateCode
        {
            /// <summary>
            /// Every getter here follows this pattern: the ternary runs on each read, so copying
            /// the result into a field fixes it in whichever language was active at that moment.
            /// </summary>
            public static string StringLostRec
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "缺少必要的资源文件！" : "Missing necessary resource files!"; }
            }
            /// <summary>
            /// A bare label with no placeholder or trailing separator; any colon and the error
            /// detail itself must be added by the caller.
            /// </summary>
            public static string StringErrInfo
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "导致错误信息" : "Error messages"; }
            }
            /// <summary>
            /// Like StringErrInfo, this is a label only; the name of the method has to be appended
            /// by whoever uses it.
            /// </summary>
            public static string StringErrMethod
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "导致错误的方法" : "A functions cause errors"; }
            }
            /// <summary>
            /// This and the next five properties describe app and form lifecycle functions rather
            /// than errors, and hold plain sentences with no placeholders.
            /// </summary>
            public static string StringAppLoad
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "app 加载完成触发该函数" : "The function is triggered when the app is loaded"; }
            }
            public static string StringAppExit
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "app 退出触发该函数" : "Exit app will trigger the function"; }
            }
            public static string StringFormShowBefor
            {
                // Differs from StringFormShow only in saying the event fires before the first
                // display, not before every display.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "此方法在第一次显示窗体前发生" : "This method occurs before the first time the window is displayed"; }
            }


            public static string StringFormShow
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "此方法展示窗体前发生" : "This method occurs before the window is displayed"; }
            }
            public static string StringFormClose
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "此方法关闭窗体前发生" : "This method occurs before closing the window"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于对话框
        /// </summary>
        public class Showdialog
        {
            /// <summary>
            /// Same Chinese text as AddWidget.StringImageNoChinese, but a different English
            /// sentence.
            /// </summary>
            public static string StringChineseNot
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "图片的名称不能包含中文！" : "Picture Name cannot be Chinese!"; }
            }
            public static string StringShowNum
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "显示个数" : "Display numbers"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于卡片控件
        /// </summary>
        public class CardControl
        {
            /// <summary>
            /// Both card messages are fixed text; neither includes the index or name that failed,
            /// so a caller wanting to show it must append it.
            /// </summary>
            public static string StringIndexOut
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "输入数值超出索引" : "Error! The value exceeds the index range"; }
            }
            public static string StringNameOut
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "找不到名称对应控件" : "No control corresponding to the name"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于自定义面板
        /// </summary>
        public class PanelControl
        {
            public static string StringPanelSave
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请先保存自定义面板" : "Please save the custom panel first."; }
            }
            /// <summary>
            /// {0} takes the panel name; showing the pattern without string.Format would display
            /// the literal {0}.
            /// </summary>
            public static string StringPanelOpen
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请打开自定义面板：{0}，再做保存" : "Please open the custom panel: {0}, and save it."; }
            }
        }

        public class PmWidget
        {
            public static string StringNameUsed
            {
                // The English text is shared with FormMain.StringSameNamePage,
                // StringSameNameCodeFile and StringSamePage, so in English these cases read alike
                // and only the Chinese tells them apart.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "名称已被其他组件使用" : "The name is already in use!"; }
            }
            public static string StringPropertyInvalid
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "属性值无效" : "Invalid attribute value"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于添加资源
        /// </summary>
        public class AddWidget
        {
            public static string StringImageNoChinese
            {
                // This and StringFileNoChinese return the same English sentence; only the Chinese
                // text separates image names from resource file names.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "图片的名称不能包含中文！" : "The name cannot be Chinese!"; }
            }
            public static string StringFileNoChinese
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "资源文件的名称不能包含中文！" : "The name cannot be Chinese!"; }
            }
            public static string StringFileNoMatch
            {
                // {0} takes the file name or path whose content and extension disagree.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "文件：{0} 格式与文件后缀名不符！" : "File: The {0} format does not match the file suffix name!"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于TTF字体
        /// </summary>
        public class TTFFont
        {
            public static string StringInputErr
            {
                // The \n splits the message into two lines when shown in a message box.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "输入数据错误！\n请输入整数！" : "Error! \nPlease enter an integer!"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于分段下载的提示信息，用户自定和其他因素
        /// </summary>
        public class FormDownInfo
        {
            public static string StringStopDownload
            {
                // Same text in both languages as FormMain.StringStopDownload; the two are separate
                // properties, so changing one leaves the other as it is.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "资源尚未下载完成，确定停止下载吗？" : "Stop downloading?"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于下载文件
        /// </summary>
        public class FormDownFile
        {
            public static string StringFolderErr
            {
                // {0} takes the folder path that was checked; StringFileErr below works the same
                // way for a file.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "文件夹：{0} 不存在，请确认！" : "Folder: {0} does not exist!"; }
            }
            public static string StringFileErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "文件：{0} 不存在，请确认！" : "File: {0} does not exist!"; }
            }

            public static string StringDevicesDisconnected
            {
                // Matches FormMain.StringConnectBroken in English but not in Chinese.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "设备未连接" : "Device disconnected"; }
            }

            public static string StringTargetFolderErr
            {
                // Uses \r\n breaks, and the sample target path after them is part of the displayed
                // text, not a value checked here.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "目标文件夹格式错误！\r\nPs：/mnt/sd0/filesystem" : "Folder format Error! \r\nPs:/mnt/sd0/filesystem"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于Demo展示窗体
        /// </summary>
        public class FormDemoMain
        {
            public static string StringNetworkErr
            {
                // Fixed text; the underlying network error is not carried into the message.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "同步资源失败：网络连接失败，请检查网络！" : "Synchronization failed: failed to connet the network!"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于Demo设置窗体
        /// </summary>
        public class FormDemoDetail
        {
            public static string StringObjectExisted
            {
                // Phrased as a question, so it fits MsgSysYesNo or MsgSysOkCancel, whose result
                // can decide whether the download repeats.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程已经存在,确定要重新下载吗?" : "The project already exists. Re-downloading?"; }
            }
            public static string StringDownErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "下载错误：网络连接失败，请检查网络！" : "Download error: failed to connet the network!"; }
            }

            public static string StringOpenProject
            {
                // {0} takes the demo name; the text ends in a yes/no question.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "Demo：{0} 下载成功！是否打开工程？" : "Demo: {0} Download successful! Open the project?"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于代码编辑器
        /// </summary>
        public class CodeEditer
        {
            public static string StringOpenErr
            {
                // {0} takes the failure reason; the text breaks lines with \r\n.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "打开代码编辑器出错！\r\n原因：{0}\r\n请联系开发者" : "Open the code editor Error! \r\n Reason: {0}\r\nPlease contact the developer"; }
            }
            public static string StringSaveChange
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "是否保存更改？" : "Save the changes??"; }
            }
            public static string StringSaveFile
            {
                // {0} takes the file name; the sentence asks whether to save anyway.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "文件{0}不存在，是否保存？" : "File {0} does not exist, continue to save?"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于编辑窗体
        /// </summary>
        public class FormEditor
        {
            public static string StringInputErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "设计器窗口名称不合法，无法建立" : "The designer window's name is invalid."; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于创建窗体
        /// </summary>
        public class FormNewForm
        {
            public static string StringIsNotApp
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "名称不能和工程入口文件相同" : "The name cannot be the same as the project entry file"; }
            }
            public static string StringFormatErr
            {
                // Ends with " : " so the specific reason can be appended straight after it; there
                // is no {0} slot.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "窗体名格式错误 : " : "The format of the window name is error : "; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于创建工程
        /// </summary>
        public class NewProject
        {
            public static string StringProjectExist
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "该工程已存在！" : "The project already exists!"; }
            }
            public static string StringDirectoryErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "指定的目录不存在!" : "The specified directory does not exist!"; }
            }
            public static string StringCreateErr
            {
                // Like FormNewForm.StringFormatErr, a prefix ending in " : " that the error detail
                // is appended to.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "创建工程错误 : " : "Create a project error : "; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于主窗体
        /// </summary>
        public class FormMain
        {
            public static string StringLoadConfigErr
            {
                // The largest group; besides errors it holds menu captions, dialog titles, labels
                // and status texts.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "载入控件属性配置文件错误!" : "Loading control's property configuration file error!"; }
            }
            public static string StringCallProperty
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "调用属性" : "CallBack"; }
            }
            public static string StringFunctionValid
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请输入有效的函数名" : "Please enter a valid function name"; }
            }
            public static string StringFunctionNameErr
            {
                // {0} takes the detail of the naming rule that was broken.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "Js函数名格式错误，{0}" : "Js function name format is wrong, {0}"; }
            }

            public static string StringCanotEmptyOrSpace
            {
                // This and the next four properties each word one identifier rule; the rules are
                // only described here, not checked.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "不能为空或由空白字符组成!" : "Can't be empty or contain space characters!"; }
            }
            public static string StringCanotSpace
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "不能包含空格!" : "Can't contain spaces!"; }
            }
            public static string StringFirstCharNoNum
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "首字母不能为数字，请以下划线或字母开头!" : "The first letter cannot be a number, please start with an underscore or a letter!"; }
            }
            public static string StringCanotUnderLine
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "不能包含除下划线以外的符号！" : "Can't contain symbols other than underscores!"; }
            }
            public static string StringCanotContainFullChar
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "不能包含全角字符！" : "Can't contain full-width characters!"; }
            }
            public static string StringProjectExist
            {
                // Phrased as a question; StringNewProject and StringOpenNewProject below differ
                // only in the action they ask about.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程已经存在，确实要打开吗？" : "The project already exists, open it?"; }
            }
            public static string StringProjectNotExist
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程不存在，请确认" : "Project does not exist"; }
            }
            public static string StringPageCanotSaveCustom
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "窗体信息不能保存到自定义面板目录" : "Form information cannot be saved to the custom panel directory"; }
            }
            public static string StringUIFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "UI文件" : "UI File"; }
            }
            public static string StringNewProject
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程已经存在，确实要新建吗？" : "The project already exists,Create a new one?"; }
            }
            public static string StringSavingErr
            {
                // Uses \n, while several other messages here use \r\n; both break the line in a
                // message box. {0} takes the error reason.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "存储过程中出现错误: \n错误原因：{0}" : "An error occurred during the stored procedure: \n error:{0}"; }
            }
            public static string StringOpenNewProject
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程已经存在，是否要打开新的工程？" : "The project already exists. Open a new project?"; }
            }
            public static string StringOpenProjectTitle
            {
                // Same Chinese text as StringOpenProjectFile but a different English value, so the
                // two are not interchangeable in English.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "打开工程文件" : "RTGUI Project"; }
            }
            public static string StringOpenProjectFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "打开工程文件" : "Open project file"; }
            }
            public static string StringOpenProjectErr
            {
                // {0} takes the error message.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "打开工程出错！\n错误信息:{0}" : "Open project error! \nError message:{0}"; }
            }
            public static string StringCanotFindFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "找不到文件" : "File not found"; }
            }
            public static string StringCreatePageErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "创建设计窗口时发生错误" : "An error occurred while creating the design window"; }
            }
            public static string StringDevicesConnect
            {
                // StringDevicesConnect and StringDevicesDisconnect form a pair of status texts in
                // the same "Device:" form.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "设备:已连接" : "Device: Connected"; }
            }
            public static string StringDevicesDisconnect
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "设备:未连接" : "Device: Unconnected"; }
            }
            public static string StringSaveProject
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "当前工程已更改，是否保存?" : "Save the changes of current project?"; }
            }
            public static string StringVersionLatest
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "当前版本已是最新版本！" : "Latest version!"; }
            }
            public static string StringVersionUpdateErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "版本更新失败" : "Version update failed"; }
            }
            public static string StringConnectBroken
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "设备连接中断" : "Device disconnected"; }
            }
            public static string StringNewPageErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "新建窗口失败，没有发现可用的UI工程" : "Failed to create page. No available UI project"; }
            }
            public static string StringSameNamePage
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程中已经存在相同名称的窗口！" : "The name is already in use!"; }
            }
            public static string StringRenameString
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "重命名" : "Rename"; }
            }
            public static string StringFileName
            {
                // The English value starts with a space and the next two end with a colon, while
                // the Chinese values have neither, so text built from them spaces differently in
                // each language.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "文件名称"  : " file name"; }
            }
            public static string StringPageName
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "窗口名称"  : "Page Name:"; }
            }
            public static string StringPanelName
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "面板名称"  : "PanelName:"; }
            }
            public static string StringSameNameCodeFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程中已经存在相同名称的代码文件！" : "The name is already in use!"; }
            }
            public static string StringSureDelete
            {
                // {0} takes the item to be deleted; the text is a question for a two-button box.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "确实要删除{0}吗? " : "Are you sure to delete {0}?"; }
            }
            public static string StringUnlockControls
            {
                // The & before L marks L as the keyboard mnemonic in WinForms menu or button text;
                // both lock states use the same letter, so the shortcut stays the same when the
                // caption toggles.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "解锁控件(&L)" : "Unlock Control(&L)"; }
            }
            public static string StringLockControls
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "锁定控件(&L)" : "Lock Control(&L)"; }
            }
            public static string StringCurrentTime
            {
                // {0} takes the time text, already formatted by the caller.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "当前时间:{0}" : "Current time: {0}"; }
            }
            public static string StringPersimmHelper
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "PERSIMM帮助文档" : "Persimm Help"; }
            }
            public static string StringSelectWatchHand
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "选择表带" : "Select strap"; }
            }

            public static string StringOutputBar
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "输出栏" : "OutputBar"; }
            }
            public static string StringUseEnglishPath
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请使用英文路径。" : "Please use a English path."; }
            }
            public static string StringSelectDownloadPath
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "选择下载的路径" : "Select a download path"; }
            }

            public static string StringOperationErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "操作出现错误" : "Operation error"; }
            }
            /// <summary>
            /// Same meaning as StringDevicesDisconnect, but worded differently in Chinese.
            /// </summary>
            public static string StringNoDevices
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "未链接到设备" : "Device not connected"; }
            }
            public static string StringGetDevices
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "获取已连接设备" : "Get connected devices"; }
            }
            public static string StringADB
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "ADB相关" : "ADB related"; }
            }
            public static string StringGetDevicesRec
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "获取设备资源" : "Get device resources"; }
            }
            public static string StringOpenShell
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "打开Shell" : "Open Shell"; }
            }
            public static string StringNoProjectFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "未找到对应工程的项目文件，请确认" : "No project file!"; }
            }
            public static string StringProjectRename
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程重命名" : "Rename project"; }
            }
            public static string StringRename
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "更改名称" : "Rename"; }
            }
            /// <summary>
            /// This and the next four give a separate message for each step of a project rename, so
            /// the step that failed can be reported.
            /// </summary>
            public static string StringProjectInfoFileRenameErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程信息文件更名失败！" : "Failed to rename the info file!"; }
            }
            public static string StringPageRenameErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程文件夹内部的文件夹更名失败！" : "Failed to rename the folder!"; }
            }
            public static string StringProjectFileRenameErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程文件名更名失败！" : "Failed to rename the project file!"; }
            }
            public static string StringProjectInfoFileSaveErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程信息文件保存失败！" : "Failed to save the info file!"; }
            }
            public static string StringProjectRenameErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "工程重命名失败！" : "Failed to rename the project!"; }
            }
            public static string StringClear
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "全部清除" : "Clear all"; }
            }
            public static string StringStartDownload
            {
                // Shown before a download starts; a two-button box lets the user back out.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "下载过程中请勿断开连接，是否开始下载？" : "Start to download and keep connection"; }
            }
            public static string StringUserCancel
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "用户取消！" : "User canceled!"; }
            }
            public static string StringStopDownload
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "资源尚未下载完成，确定停止下载吗？" : "Stop downloading?"; }
            }
            public static string StringCustomPanel
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "自定义面板" : "Custom Panel"; }
            }
            public static string StringSamePage
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "已经存在相同名称的窗体" : "The name is already in use!"; }
            }
            public static string StringSelectPage
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请选择正确的page文件！" : "Wrong page file!"; }
            }
            public static string StringExistPage
            {
                // {0} takes the existing page name; the answer decides whether to rename.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "已有[{0}]page！\n是否重命名？" : "[{0}] page already exists! \n renamed it?"; }
            }
            public static string StringAddPageErr
            {
                // {0} takes the failure detail; the \r\n puts the retry request on its own line.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "添加已有page失败：{0}\r\n请重试！" : "Failed to add the page: {0}\r\nPlease try again!"; }
            }
            public static string StringCustomPanelFile
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "自定义面板文件" : "Custom Panel File"; }
            }
            public static string StringSelectCustom
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "请选择正确的自定义面板文件！" : "Please select the correct custom panel file!"; }
            }
            public static string StringExistCustom
            {
                // {0} takes the existing panel name; this English text uses \r\n, while
                // StringExistPage above uses \n.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "已有[{0}]自定义面板！\n是否重命名？" : "[{0}] custom panel already exists! \r\n rename it?"; }
            }
            public static string StringAddCustomErr
            {
                // {0} takes the failure detail, laid out like StringAddPageErr.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "添加已有自定义面板失败：{0}\r\n请重试！" : "Failed to add the panel: {0}\r\nPlease try again!"; }
            }
            public static string StringDeleteCtrlErr
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "删除控件错误，请重试！" : "Delete control error!"; }
            }
            public static string StringNotLogin
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "未登录" : "Not logged in"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于字体资源面板
        /// </summary>
        public class FontResource
        {
            public static string StringFreeFlash
            {
                // The 4M limit is only in the text; no size check is made here.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "字体文件大于4M，请考虑flash剩余空间" : "Font file is too large (>4M)"; }
            }
        }

        /// <summary>
        /// 创建错误信息类，关于资源管理面板
        /// </summary>
        public class SolutionPanel
        {
            public static string StringControls
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "画面控件" : "Controls"; }
            }
            public static string StringCodes
            {
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "代码文件" : "Code"; }
            }
            public static string StringPages
            {
                // Shares its Chinese text with FormMain.StringUIFile but has a different English
                // value.
                get { return RTGUIBase.GlobalSetting.Settings.IsChinese ? "UI文件" : "Pages"; }
            }
        }
    }
}
