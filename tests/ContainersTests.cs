/*
 * These tests exercise the designer's container and device widgets: which page a card shows, how
 * listctrl stacks its children, how a groupbox swaps its sides, and what code each control emits
 * for itself and its children. Most tests start a fresh project with TestUtil.NewProject, add
 * controls to a page, and then read the results in one of three ways: through the visible
 * children, through getCreateCode called by reflection, or after a BinaryFormatter round trip.
 * ShownPage and CardOfThree build the shared setup for the card tests. The page has to be shown,
 * because Control.Visible reports false for children of a hidden form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class ContainersTests
    {
        /// <summary>
        /// Starts a new project before the page is created, then shows the page so that the Visible
        /// checks in Shown mean something.
        /// </summary>
        static page ShownPage()
        {
            TestUtil.NewProject();
            var p = new page();
            p.Show();
            return p;
        }

        /// <summary>
        /// The card is added to the page first, and then label1, button1 and panel1 go in at
        /// indexes 0, 1 and 2. The card tests refer to its pages by these indexes and names.
        /// </summary>
        static card CardOfThree(page p)
        {
            var cd = new card { Name = "card1" };
            p.Controls.Add(cd);
            cd.Controls.AddRange(new Control[] { new label { Name = "label1" }, new button { Name = "button1" }, new panel { Name = "panel1" } });
            return cd;
        }

        /// <summary>
        /// Returns the names of the visible direct children in Controls order. A card showing one
        /// page gives a one-element array.
        /// </summary>
        static string[] Shown(Control c) => c.Controls.Cast<Control>().Where(x => x.Visible).Select(x => x.Name).ToArray();

        /// <summary>getCreateCode as the host calls it: by name, since its return type differs.</summary>
        static string Code(object o) => o.GetType().GetMethod("getCreateCode", Type.EmptyTypes).Invoke(o, null).ToString();

        /// <summary>
        /// Rewinds the stream before deserializing, because Deserialize reads from the current
        /// position. The tests use the returned copy to check what survives saving.
        /// </summary>
        static T RoundTrip<T>(T o)
        {
            var f = new BinaryFormatter();
            var ms = new MemoryStream();
            f.Serialize(ms, o);
            ms.Position = 0;
            return (T)f.Deserialize(ms);
        }

        [Fact]
        public void CardShowsOnePageByIndexOrName()
        {
            page p = ShownPage();
            card cd = CardOfThree(p);
            // With no selection made, the page added last (index 2) is the one shown.
            Assert.Equal(new[] { "panel1" }, Shown(cd));
            cd.currentId = 0;
            Assert.Equal(new[] { "label1" }, Shown(cd));
            // Selecting by name also moves currentId to that child's index, which is 1 for
            // button1.
            cd.currentCtrl = "button1";
            Assert.Equal(new[] { "button1" }, Shown(cd));
            Assert.Equal(1, cd.currentId);

            // The emitted code keeps the selected index 1 and the horizontal direction. A page's
            // own code adds it to card1 rather than to the page.
            string code = Code(cd);
            Assert.Contains("card1->setDirection(Card::HORIZONTAL);", code);
            Assert.Contains("card1->selectCardPage(1);", code);
            Assert.Contains("addChild(card1);", code);
            Assert.Contains("card1->addChild(label1);", Code(cd.Controls[0]));

            // Removing the shown page shows the first one left.
            cd.Controls.RemoveAt(1);
            Assert.Equal(new[] { "label1" }, Shown(cd));
            // The index drops back to 0, which is label1's position among the two pages left.
            Assert.Equal(0, cd.currentId);
            p.Close();
        }

        [Fact]
        public void CardRefusesIndexOutOfRangeAndUnknownName()
        {
            page p = ShownPage();
            card cd = CardOfThree(p);
            cd.currentId = 1;
            // Index 3 is one past the last page. Each bad value raises exactly one message box and
            // leaves button1 selected and shown.
            Assert.Equal(1, TestUtil.CloseMessageBoxes(() => cd.currentId = 3));
            Assert.Equal(1, cd.currentId);
            Assert.Equal(1, TestUtil.CloseMessageBoxes(() => cd.currentCtrl = "nothing"));
            Assert.Equal("button1", cd.currentCtrl);
            Assert.Equal(new[] { "button1" }, Shown(cd));
            p.Close();
        }

        [Fact]
        public void CardRightClickListsPagesAndShowsThePicked()
        {
            page p = ShownPage();
            card cd = CardOfThree(p);
            // Calls the protected OnMouseClick with a right click at (5,5) to simulate the click.
            // The card then keeps its menu in the private RClick field, which is read back by
            // reflection.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(cd, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            var menu = (ContextMenuStrip)typeof(card).GetField("RClick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cd);
            // The menu lists the pages in Controls order, so clicking item 0 picks label1.
            Assert.Equal(new[] { "label1", "button1", "panel1" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            menu.Items[0].PerformClick();
            menu.Close();
            Assert.Equal(new[] { "label1" }, Shown(cd));
            p.Close();
        }

        [Fact]
        public void ListctrlStacksChildrenAlongItsDirection()
        {
            page p = ShownPage();
            // A 300x300 list holds square panels 20, 30 and 40 px on a side, with a gap of 10
            // between items.
            var list = new listctrl { Size = new Size(300, 300) };
            p.Controls.Add(list);
            foreach (int h in new[] { 20, 30, 40 })
                list.Controls.Add(new panel { Size = new Size(h, h) });
            list.itemGap = 10;
            // Laid out on paint, the last of Controls first. The first paint after an add may move
            // one child to the add slot; that move asks for a layout on the next paint.
            Action paint = () => { for (int i = 0; i < 3; i++) { list.Refresh(); Application.DoEvents(); } };
            paint();
            // The last child is placed first: the 40 px panel at 10, the 30 px panel at
            // 10+40+10=60, and the 20 px panel at 60+30+10=100. Read in Controls order, the
            // offsets are therefore 100, 60, 10.
            Assert.Equal(new[] { 100, 60, 10 }, list.Controls.Cast<Control>().Select(c => c.Top));
            list.Orient = RTGUI_ORIENTATION.水平;
            paint();
            // After the switch to 水平, the same offsets appear on Left instead of Top.
            Assert.Equal(new[] { 100, 60, 10 }, list.Controls.Cast<Control>().Select(c => c.Left));
            p.Close();
        }

        [Fact]
        public void GroupboxSwapsSidesOnOrientationChange()
        {
            page p = ShownPage();
            var g = new groupbox { Size = new Size(100, 40) };
            p.Controls.Add(g);
            g.Orient = RTGUI_ORIENTATION.垂直;
            // Setting 垂直 on a 100x40 box swaps its width and height.
            Assert.Equal(new Size(40, 100), g.Size);
            // Restored while vertical, it keeps its shape when painted.
            groupbox back = RoundTrip(g);
            p.Controls.Add(back);
            back.Refresh();
            Assert.Equal(new Size(40, 100), back.Size);
            // Switching back to 水平 swaps the sides again, giving 100x40.
            g.Orient = RTGUI_ORIENTATION.水平;
            Assert.Equal(new Size(100, 40), g.Size);
            p.Close();
        }

        [Fact]
        public void ContainersEmitTheirCodeAndAddChildrenWithTheirCall()
        {
            // The page is not shown here, because only the emitted text is checked.
            TestUtil.NewProject();
            var p = new page();
            var boxes = new Control[] {
                new container { Name = "container1" },
                new panel { Name = "panel1", Location = new Point(20, 30) },
                new custompanel { Name = "custompanel1", TopLevel = false, Location = new Point(5, 6), Size = new Size(70, 80) },
                new groupbox { Name = "groupbox1", Location = new Point(1, 2) } };
            p.Controls.AddRange(boxes);
            // Each kid goes into the box at the same index, so the checkbox ends up in the
            // groupbox and the label at (10,10) ends up in panel1.
            var kids = new Control[] { new label(), new label { Location = new Point(10, 10) }, new label(), new checkbox() };
            for (int i = 0; i < 4; i++)
            {
                kids[i].Name = "kid" + i;
                boxes[i].Controls.Add(kids[i]);
                // Adding a child does not change the fact that each box adds itself to its page
                // with addChild.
                Assert.Contains("addChild(" + boxes[i].Name + ");", Code(boxes[i]));
            }
            // The expected strings pin exact spacing: container1 has no space before "=", and the
            // groupbox, given no size, emits 100,100 after its location.
            Assert.Contains("container1= new Container();", Code(boxes[0]));
            Assert.Contains("panel1 = new Panel();", Code(boxes[1]));
            Assert.Contains("custompanel1 = new custompanel(Rect(5,6,70,80));", Code(boxes[2]));
            Assert.Contains("groupbox1 = new GroupBox(Rect(1,2,100,100));", Code(boxes[3]));

            Assert.Contains("container1->addChild(kid0);", Code(kids[0]));
            // Each container adds children with its own call: addChild for container, addItem for
            // panel and custompanel, and addCheckbox for a checkbox inside a groupbox.
            Assert.Contains("panel1->addItem(kid1);", Code(kids[1]));
            // Inside a container the rectangle adds the ancestors' locations, less 15.
            Assert.Contains("kid1->setRect(Rect(15,25,", Code(kids[1]));
            Assert.Contains("custompanel1->addItem(kid2);", Code(kids[2]));
            Assert.Contains("groupbox1->addCheckbox(kid3);", Code(kids[3]));
        }

        [Fact]
        public void DeviceWidgetsEmitTheirCreateCode()
        {
            TestUtil.NewProject();
            var p = new page();
            var ws = new Control[] { new Canvas(), new progressbar(), new QRCode(), new animatedImage(), new WheelString() };
            // These type names pair by index with the widgets in ws.
            var types = new[] { "Canvas", "ProgressBar", "QRCode", "AnimatedImage", "WheelString" };
            for (int i = 0; i < ws.Length; i++)
            {
                ws[i].Name = "w" + i;
                // Location (i, 2i) gives each widget distinct numbers; for example, w2 emits
                // Rect(2,4, …).
                ws[i].Location = new Point(i, 2 * i);
                p.Controls.Add(ws[i]);
                string code = Code(ws[i]);
                Assert.Contains("w" + i + " = new " + types[i] + "();", code);
                Assert.Contains("w" + i + "->setRect(Rect(" + i + "," + 2 * i + ",", code);
                Assert.Contains("addChild(w" + i + ");", code);
            }
        }

        [Fact]
        public void ComboboxWritesCCodeAndKeepsSavedFields()
        {
            TestUtil.NewProject();
            var p = new page { Name = "page1" };
            var c = new combobox { Name = "combo1", Location = new Point(3, 4), Event_func = "on_evt", Onselected_func = "on_sel" };
            p.Controls.Add(c);
            c.CombbItems = new[] { "a", "b", "c" };
            c.SelectedIndex = 2;

            // Each item becomes a string/RT_NULL pair in the items array; only the last item, "c",
            // is checked.
            Assert.Contains("{\"c\",RT_NULL},", c.getItemsCode(new StringBuilder()).ToString());
            string ev = c.getEventCode(new StringBuilder()).ToString();
            Assert.Contains("static rt_bool_t on_evt(", ev);
            Assert.Contains("static void on_sel(", ev);
            // The same builder is passed to getHeaderCode twice, first with 0 and then with 1. The
            // expected tail shows that the second call appends ",*combo1" to the declaration
            // written by the first.
            Assert.EndsWith("struct rtgui_combobox *combo1,*combo1", c.getHeaderCode(c.getHeaderCode(new StringBuilder(), 0), 1).ToString());
            string code = c.getCreateCode().ToString();
            // The C code takes the rectangle from Location 3,4, builds the widget from
            // combo1_items and adds it to page1's container.
            Assert.Contains("RTGUI_RECT(rect,3,4,", code);
            Assert.Contains("combo1=rtgui_combobox_create(combo1_items,", code);
            Assert.Contains("rtgui_combobox_set_onselected(combo1,on_sel);", code);
            Assert.Contains("rtgui_container_add_child(RTGUI_CONTAINER(page1), RTGUI_WIDGET(combo1));", code);

            // Assigning null raises one message and keeps the previous items.
            Assert.Equal(1, TestUtil.CloseMessageBoxes(() => c.CombbItems = null));
            Assert.Equal(new[] { "a", "b", "c" }, c.CombbItems);

            c.BackColor = Color.Red;
            combobox back = RoundTrip(c);
            Assert.Equal(new[] { "a", "b", "c" }, back.CombbItems);
            Assert.Equal(new Point(3, 4), back.Location);
            // Colours are compared by ToArgb because Color equality also compares names, and a
            // restored colour need not carry the name Red.
            Assert.Equal(Color.Red.ToArgb(), back.BackColor.ToArgb());
            Assert.Equal(2, back.SelectedIndex);
        }

        [Fact]
        public void TimerWritesCCodeAndKeepsSavedFields()
        {
            // The timer is never placed on a page; getCreateCode is given the parent's name as a
            // string instead.
            var t = new timer { Name = "tick", time = "RT_TICK_PER_SECOND/2", Timeout_func = "on_tick", TIMER_FLAG_ONE_SHOT = true };
            Assert.Contains("static void on_tick(struct rtgui_timer *timer, void *parameter)", t.getEventCode(new StringBuilder()).ToString());
            Assert.EndsWith("rtgui_timer_t *tick", t.getHeaderCode(new StringBuilder(), 0).ToString());
            string code = t.getCreateCode("page1").ToString();
            // PERIODIC appears next to ONE_SHOT even though only ONE_SHOT was set in this test.
            Assert.Contains("tick=rtgui_timer_create(RT_TICK_PER_SECOND/2,RT_TIMER_FLAG_PERIODIC|RT_TIMER_FLAG_ONE_SHOT,on_tick,page1);", code);
            Assert.Contains("rtgui_timer_start(tick);", code);
            t.TIMER_FLAG_PERIODIC = t.TIMER_FLAG_ONE_SHOT = false;
            // With every flag off, RT_NULL takes the place of the flag expression.
            Assert.Contains("(RT_TICK_PER_SECOND/2,RT_NULL,on_tick,", t.getCreateCode("page1").ToString());
            // HARD_TIMER is set only before the round trip, so the restored copy's code shows that
            // the flags survive serialization.
            t.TIMER_FLAG_HARD_TIMER = true;

            timer back = RoundTrip(t);
            Assert.Equal("tick", back.Name);
            Assert.Equal("RT_TICK_PER_SECOND/2", back.time);
            Assert.Contains("(RT_TICK_PER_SECOND/2,RT_TIMER_FLAG_HARD_TIMER,on_tick,", back.getCreateCode("page1").ToString());
        }

        [Fact]
        public void BasesRefuseBadTypeAndName()
        {
            var w = new widget { WidgetControlType = "gauge" };
            w.WidgetControlType = "gauge2";
            // A second assignment to WidgetControlType leaves the first value in place.
            Assert.Equal("gauge", w.WidgetControlType);

            var b = new button { Name = "button1" };
            var g = new groupbox { Name = "groupbox1" };
            // A name starting with a digit and a name containing "-" each raise one message and
            // keep the old Name; letters with an underscore are accepted.
            Assert.Equal(2, TestUtil.CloseMessageBoxes(() => { b._Name = "1b"; g._Name = "g-1"; }));
            Assert.Equal("button1", b.Name);
            Assert.Equal("groupbox1", g.Name);
            b._Name = "ok_b";
            g._Name = "ok_g";
            Assert.Equal("ok_b", b.Name);
            Assert.Equal("ok_g", g.Name);
        }

        [Fact]
        public void RootedBackgroundPictureIsCopiedIntoPictureFolder()
        {
            // NewProject returns the project directory, and the source picture is written there.
            string pic = Path.Combine(TestUtil.NewProject(), "bg.png");
            new Bitmap(8, 8).Save(pic, System.Drawing.Imaging.ImageFormat.Png);
            string folder = GlobalSetting.Settings.PictureRecPath();

            // Setting a rooted path copies the picture into the picture folder as
            // <Name>_bgImage.bmp; the groupbox then keeps only that file name.
            var b = new button { Name = "button1", PathBackImage = pic };
            Assert.True(File.Exists(Path.Combine(folder, "button1_bgImage.bmp")));
            var g = new groupbox { Name = "groupbox1", PathBackImage = pic };
            Assert.True(File.Exists(Path.Combine(folder, "groupbox1_bgImage.bmp")));
            Assert.Equal("groupbox1_bgImage.bmp", g.PathBackImage);
        }
    }
}
