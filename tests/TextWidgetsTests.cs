/*
 * Tests the C++ creation code that text widgets, alignments, sliders and dot indicators emit
 * through getCreateCode, along with the rules for widget names. Widgets are placed on a page
 * before their code is read. Most tests call TestUtil.NewProject first to give
 * GlobalSetting.Settings a fresh project. Message boxes raised by setters are counted through
 * TestUtil.CloseMessageBoxes. Naming rules are checked both through AddWidgetStr.Regex and through
 * the _Name property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class TextWidgetsTests
    {
        [Fact]
        public void TextboxAndMultiTextBoxOnPageGiveTheirCpp()
        {
            TestUtil.NewProject();
            var p = new page { Name = "page1" };
            var t = new textbox { Name = "textbox1", Textd = "42" };
            var m = new MultiTextBox { Name = "multi1", Textd = "Say \"hi\"\\\r\nBye", RowHeight = 24 };
            var l = new label { Name = "label1", Textd = m.Textd };
            p.Controls.Add(t);
            p.Controls.Add(m);
            p.Controls.Add(l);
            // Code is taken before RTGUI_TEXTBOX_MASK is set, so tc shows the default output
            // without enableMask.
            string tc = t.getCreateCode().ToString(), mc = m.getCreateCode().ToString();
            Assert.Contains("textbox1 = new TextBox();", tc);
            Assert.DoesNotContain("enableMask", tc);
            Assert.Contains("addChild(textbox1);", tc);
            t.RTGUI_TEXTBOX_MASK = true;
            Assert.Contains("textbox1->enableMask();", t.getCreateCode().ToString());
            Assert.Contains("multi1 = new MultiTextBox();", mc);
            // Text becomes a C string literal with its quotes, backslash and line break escaped.
            Assert.Contains("multi1->addText(\"Say \\\"hi\\\"\\\\\\r\\nBye\");", mc);
            // The label holds the same text, so its setLabel must escape it exactly as addText
            // does.
            Assert.Contains("label1->setLabel(\"Say \\\"hi\\\"\\\\\\r\\nBye\");", l.getCreateCode().ToString());
            Assert.Contains("multi1->setRowHeight(24);", mc);
            // A row height below the font size is raised to it.
            m.RowHeight = 3;
            // A RowHeight of 3 is below the font size, so 16 is emitted in place of 3.
            Assert.Contains("multi1->setRowHeight(16);", m.getCreateCode().ToString());
        }

        [Fact]
        public void MultiTextBoxDrawsEachLineOnceInTheNextRow()
        {
            // There is no NewProject call because this test only paints. The 60-pixel-high box is
            // treated as three rows of 20 pixels.
            var m = new MultiTextBox { Size = new System.Drawing.Size(100, 60), Textd = "A\r\nB", BackColor = System.Drawing.Color.White };
            var shot = TestUtil.Snapshot(m);
            // inked(r) scans y from r*20 to r*20+19 across all 100 columns and reports any
            // non-white pixel; for example, inked(1) covers y 20 to 39.
            Func<int, bool> inked = row => Enumerable.Range(row * 20, 20).Any(y => Enumerable.Range(0, 100).Any(x => shot.GetPixel(x, y).ToArgb() != System.Drawing.Color.White.ToArgb()));
            // Rows 0 and 1 must hold A and B and row 2 must stay blank, so a line drawn twice or
            // shifted down a row would fail.
            Assert.Equal(new[] { true, true, false }, new[] { inked(0), inked(1), inked(2) });
        }

        [Fact]
        public void DigitTextboxWarnsOnlyOnNonDigitText()
        {
            TestUtil.NewProject();
            // Textd is the text a host edits (UserControl.Text is not browsable).
            Assert.Equal(0, TestUtil.CloseMessageBoxes(() => new textbox { Textd = "123", RTGUI_TEXTBOX_DIGIT = true }));
            Assert.Equal(1, TestUtil.CloseMessageBoxes(() => new textbox { Textd = "12a", RTGUI_TEXTBOX_DIGIT = true }));
        }

        [Fact]
        public void EveryAlignmentGivesItsSetTextAlignLine()
        {
            TestUtil.NewProject();
            var expected = new Dictionary<RTGUI_ALIGN, string>
            {
                [RTGUI_ALIGN.TopLeft] = null, // BaseProperty writes no line for it
                [RTGUI_ALIGN.TopCenter] = "RTGUI_ALIGN_TOP | RTGUI_ALIGN_CENTER_HORIZONTAL",
                [RTGUI_ALIGN.TopRight] = "RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_TOP",
                [RTGUI_ALIGN.MiddleLeft] = "RTGUI_ALIGN_LEFT | RTGUI_ALIGN_CENTER_VERTICAL",
                [RTGUI_ALIGN.MiddleCenter] = "RTGUI_ALIGN_CENTER",
                [RTGUI_ALIGN.MiddleRight] = "RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_CENTER_VERTICAL",
                [RTGUI_ALIGN.BottomLeft] = "RTGUI_ALIGN_LEFT | RTGUI_ALIGN_BOTTOM",
                [RTGUI_ALIGN.BottomCenter] = "RTGUI_ALIGN_BOTTOM | RTGUI_ALIGN_CENTER_HORIZONTAL",
                [RTGUI_ALIGN.BottomRight] = "RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_BOTTOM",
            };
            // Ties the table to the enum, so adding an RTGUI_ALIGN value without an expected line
            // fails here.
            Assert.Equal(Enum.GetValues(typeof(RTGUI_ALIGN)).Length, expected.Count);
            var p = new page();
            var l = new label { Name = "label1" };
            p.Controls.Add(l);
            foreach (var e in expected)
            {
                l.PmWidget.Align = e.Key;
                string code = l.getCreateCode().ToString();
                // A null entry means no setTextAlign call at all. Otherwise the full line, with
                // its four-space indent and Environment.NewLine, must appear in the code for the
                // current alignment.
                if (e.Value == null)
                    Assert.DoesNotContain("setTextAlign", code);
                else
                    Assert.Contains("    label1->setTextAlign(" + e.Value + ");" + Environment.NewLine, code);
            }
        }

        [Fact]
        public void ButtonCodeFollowsTheAlignmentAndFontItIsDrawnWith()
        {
            TestUtil.NewProject();
            var p = new page();
            // rtgui_BaseWidget draws the button's text from its Align and font.
            var b = new button { Name = "button1", Text = "OK", Align = RTGUI_ALIGN.MiddleCenter, font = RTGUI_FONT.FONT24 };
            p.Controls.Add(b);
            string code = b.getCreateCode().ToString();
            // MiddleCenter maps to the single RTGUI_ALIGN_CENTER flag, as in the alignment table,
            // and FONT24 maps to a font reference of size 24.
            Assert.Contains("button1->setTextAlign(RTGUI_ALIGN_CENTER);", code);
            Assert.Contains("button1->setFont(rtgui_font_refer(\"点阵\", 24));", code);
        }

        [Fact]
        public void VerticalSliderAndDotIndicatorWriteVertical()
        {
            TestUtil.NewProject();
            var p = new page();
            var s = new slider { Name = "slider1" };
            var d = new DotIndicator { Name = "dot1" };
            p.Controls.Add(s);
            p.Controls.Add(d);
            // The default orientation writes HORIZONTAL; setting Orient to 垂直 switches both
            // widgets to VERTICAL.
            Assert.Contains("slider1->setDirection(Slider::HORIZONTAL);", s.getCreateCode().ToString());
            Assert.Contains("dot1->setDirection(DotIndicator::HORIZONTAL);", d.getCreateCode().ToString());
            s.Orient = RTGUI_ORIENTATION.垂直;
            d.Orient = RTGUI_ORIENTATION.垂直;
            Assert.Contains("slider1->setDirection(Slider::VERTICAL);", s.getCreateCode().ToString());
            Assert.Contains("dot1->setDirection(DotIndicator::VERTICAL);", d.getCreateCode().ToString());
        }

        /// <summary>
        /// Returns null when AddWidgetStr.Regex accepts the name and the exception message when it
        /// refuses it, so each refusal can be compared with its expected message.
        /// </summary>
        static string Refusal(string name)
        {
            try { AddWidgetStr.Regex(name); return null; }
            catch (Exception e) { return e.Message; }
        }

        [Theory]
        [InlineData("Chinese")]
        [InlineData("English")]
        public void EachNameRuleRefusesWithItsOwnMessage(string language)
        {
            TestUtil.NewProject();
            // The language is set before anything is read, so the refusals and the expected
            // ErrorInfo strings are taken under the same language.
            GlobalSetting.Settings.Language = language;
            Assert.Null(Refusal("_label_1"));
            // Each sample breaks one rule: blank, inner space, leading digit, hyphen and
            // full-width character. The accepted "_label_1" above shows that a leading underscore
            // and digits after the first character are allowed.
            string[] got = { Refusal(" "), Refusal("a b"), Refusal("1a"), Refusal("a-b"), Refusal("a中") };
            string[] want = { ErrorInfo.FormMain.StringCanotEmptyOrSpace, ErrorInfo.FormMain.StringCanotSpace,
                ErrorInfo.FormMain.StringFirstCharNoNum, ErrorInfo.FormMain.StringCanotUnderLine,
                ErrorInfo.FormMain.StringCanotContainFullChar };
            Assert.Equal(want, got);
            // All five messages must differ, so a rule that reports another rule's message cannot
            // pass.
            Assert.Equal(want.Length, want.Distinct().Count());
        }

        [Fact]
        public void NameSettersRefuseBadNamesAndRepeatsAreFound()
        {
            TestUtil.NewProject();
            var p = new page { Name = "page1" };
            var b = new button { Name = "button1" };
            var g = new groupbox { Name = "group1" };
            var l = new label { Name = "label1" };
            p.Controls.Add(b);
            p.Controls.Add(g);
            g.Controls.Add(l);
            // As a PropertyGrid sets it.
            foreach (Control c in new Control[] { b, g })
            {
                string old = c.Name;
                // Each refused name must raise exactly one message box and leave Name unchanged,
                // while old + "_2" is accepted with no box.
                PropertyDescriptor name = TypeDescriptor.GetProperties(c)["_Name"];
                Assert.Equal(1, TestUtil.CloseMessageBoxes(() => name.SetValue(c, "1x")));
                Assert.Equal(1, TestUtil.CloseMessageBoxes(() => name.SetValue(c, "x-y")));
                Assert.Equal(old, c.Name);
                // After this loop, b is named button1_2 and g is named group1_2, which the repeat
                // checks below rely on.
                Assert.Equal(0, TestUtil.CloseMessageBoxes(() => name.SetValue(c, old + "_2")));
                Assert.Equal(old + "_2", c.Name);
            }
            // HasRepeatingName looks across the whole page, skips the control itself, ignores
            // case, includes controls nested in group1, and finds nothing for a control that is
            // not on a page.
            Assert.False(AddWidgetStr.HasRepeatingName(b, "button1_2"));  // its own name
            Assert.True(AddWidgetStr.HasRepeatingName(b, "PAGE1"));       // the page's
            Assert.True(AddWidgetStr.HasRepeatingName(b, "label1"));      // a nested control's
            Assert.False(AddWidgetStr.HasRepeatingName(b, "label2"));
            Assert.False(AddWidgetStr.HasRepeatingName(new label { Name = "x" }, "label1")); // not on a page
        }
    }
}
