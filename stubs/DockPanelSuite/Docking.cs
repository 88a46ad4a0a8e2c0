// Stand-in for the docking library DockPanelSuite (WeifenLuo.WinFormsUI.Docking), which the package
// registry here does not serve. Only what IxlaZo calls, written from those calls: a DockPanel that
// hosts DockContent forms (documents as MDI children of the main form, panels docked on its edges
// or floating), activating the document in front, hiding and showing them, and saving and loading
// which panels are shown and where.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Hosts dock contents without taking room itself: documents become MDI children of the host
    /// form, docked panels are added to the host form's edges, and floating panels are owned tool
    /// windows. An Application.Idle check raises Activated on the MDI child that comes to the
    /// front. Contents register with the panel on Show and unregister when closed. The panel saves
    /// and loads the state and bounds of registered non-document contents as XML.
    /// </summary>
    public enum DockState { Unknown, Float, Document, DockTop, DockLeft, DockBottom, DockRight, Hidden }

    [Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }

    /// <summary>
    /// Only DockingMdi exists here, whereas the library also offers other document styles.
    /// </summary>
    public enum DocumentStyle { DockingMdi }

    public interface IDockContent { }

    public delegate IDockContent DeserializeDockContent(string persistString);

    public class ThemeBase { }

    public class VS2015LightTheme : ThemeBase { }

    /// <summary>
    /// Hosts the contents. It takes no room itself: documents are MDI children of the form that holds
    /// it, docked panels are docked on that form's edges, floating panels are tool windows it owns.
    /// </summary>
    public class DockPanel : Panel
    {
        private readonly List<DockContent> m_contents = new List<DockContent>();
        private Form m_activeDocument;

        public DockPanel()
        {
            // The panel stays invisible and draws no panes, unlike the library's DockPanel, which
            // lays out contents inside its own area.
            Visible = false;
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Activates the document in front whenever another comes there, as the user clicks it or closes
        /// the one before it: Mono raises no Activated event for an MDI child that is clicked.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            Form front = FindForm()?.ActiveMdiChild;
            if (front == m_activeDocument) { return; }
            m_activeDocument = front;
            (front as DockContent)?.RaiseActivated();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Idle -= Application_Idle;
            base.Dispose(disposing);
        }

        public DocumentStyle DocumentStyle { get; set; }

        /// <summary>
        /// Stored but never read; there are no auto-hide states here, unlike the library's
        /// DockState.
        /// </summary>
        public bool ShowAutoHideContentOnHover { get; set; }

        public ThemeBase Theme { get; set; }

        internal void Register(DockContent content)
        {
            if (!m_contents.Contains(content)) { m_contents.Add(content); }
        }

        internal void Unregister(DockContent content)
        {
            m_contents.Remove(content);
        }

        /// <summary>Writes which panels (not documents) are shown, where, and their sizes.</summary>
        public void SaveAsXml(string fileName)
        {
            var settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("DockPanel");
                foreach (DockContent content in m_contents)
                {
                    if (content.DockState == DockState.Document || content.IsDisposed) { continue; }
                    Rectangle bounds = content.DockState == DockState.Float ? content.Bounds : new Rectangle(Point.Empty, content.Size);
                    writer.WriteStartElement("Content");
                    writer.WriteAttributeString("PersistString", content.GetType().FullName);
                    writer.WriteAttributeString("DockState", content.DockState.ToString());
                    writer.WriteAttributeString("Bounds", string.Format("{0},{1},{2},{3}", bounds.X, bounds.Y, bounds.Width, bounds.Height));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>Shows again the panels that the file names, where they were.</summary>
        public void LoadFromXml(string fileName, DeserializeDockContent deserializeContent)
        {
            var doc = new XmlDocument();
            using (Stream stream = File.OpenRead(fileName))
            {
                doc.Load(stream);
            }
            foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("Content"))
            {
                DockContent content = deserializeContent(element.GetAttribute("PersistString")) as DockContent;
                if (content == null) { continue; }
                var state = (DockState)Enum.Parse(typeof(DockState), element.GetAttribute("DockState"));
                string[] b = element.GetAttribute("Bounds").Split(',');
                content.SavedBounds = new Rectangle(int.Parse(b[0]), int.Parse(b[1]), int.Parse(b[2]), int.Parse(b[3]));
                if (state != DockState.Hidden && state != DockState.Unknown)
                {
                    content.Show(this, state);
                }
            }
        }
    }

    /// <summary>A form that a DockPanel hosts.</summary>
    public class DockContent : Form, IDockContent
    {
        private DockState m_state = DockState.Unknown;
        internal Rectangle SavedBounds;

        public DockContent()
        {
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
            ShowHint = DockState.Unknown;
        }

        public DockAreas DockAreas { get; set; }

        public DockState ShowHint { get; set; }

        public bool HideOnClose { get; set; }

        internal DockPanel DockPanel { get; private set; }

        /// <summary>
        /// Internal and read-only here, while the library's DockContent exposes DockState publicly
        /// and lets callers set it to move the content.
        /// </summary>
        internal DockState DockState
        {
            get { return m_state; }
        }

        public bool IsHidden
        {
            get { return m_state == DockState.Unknown || m_state == DockState.Hidden; }
        }

        public event EventHandler DockStateChanged;

        internal void RaiseActivated()
        {
            OnActivated(EventArgs.Empty);
        }

        private bool IsDockStateValid(DockState state)
        {
            switch (state)
            {
                case DockState.Float: return DockAreas.HasFlag(DockAreas.Float);
                case DockState.Document: return DockAreas.HasFlag(DockAreas.Document);
                case DockState.DockLeft: return DockAreas.HasFlag(DockAreas.DockLeft);
                case DockState.DockRight: return DockAreas.HasFlag(DockAreas.DockRight);
                case DockState.DockTop: return DockAreas.HasFlag(DockAreas.DockTop);
                case DockState.DockBottom: return DockAreas.HasFlag(DockAreas.DockBottom);
            }
            return false;
        }

        /// <summary>Shows the content where ShowHint says, or in the first place its DockAreas allow.</summary>
        public void Show(DockPanel dockPanel)
        {
            DockState state = ShowHint;
            if (!IsDockStateValid(state))
            {
                foreach (DockState s in new[] { DockState.Document, DockState.DockRight, DockState.DockLeft, DockState.DockBottom, DockState.DockTop, DockState.Float })
                {
                    if (IsDockStateValid(s)) { state = s; break; }
                }
            }
            Show(dockPanel, state);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            DockPanel = dockPanel;
            dockPanel.Register(this);
            Form host = dockPanel.FindForm();
            Control edgeParent = dockState == DockState.Document || dockState == DockState.Float ? null : host;
            if (Visible && m_state == dockState) { Activate(); return; }
            base.Hide();
            if (dockState == DockState.Document)
            {
                if (MdiParent == null && host != null && host.IsMdiContainer) { MdiParent = host; }
            }
            else if (dockState == DockState.Float)
            {
                if (Parent != null) { Parent.Controls.Remove(this); }
                TopLevel = true;
                FormBorderStyle = FormBorderStyle.SizableToolWindow;
                Owner = host;
                StartPosition = FormStartPosition.Manual;
                Rectangle bounds = SavedBounds.Width > 0 ? SavedBounds : new Rectangle(host.Left + 100, host.Top + 100, Width, Height);
                Bounds = bounds;
            }
            else
            {
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
                Dock = dockState == DockState.DockLeft ? DockStyle.Left : dockState == DockState.DockRight ? DockStyle.Right
                    : dockState == DockState.DockTop ? DockStyle.Top : DockStyle.Bottom;
                if (SavedBounds.Width > 0) { Size = SavedBounds.Size; }
                else if (Dock == DockStyle.Left || Dock == DockStyle.Right) { Width = Math.Min(Width, 320); }
                else { Height = Math.Min(Height, 240); }
                if (Parent != edgeParent)
                {
                    edgeParent.Controls.Add(this);
                    edgeParent.Controls.SetChildIndex(this, 0);
                }
            }
            base.Show();
            SetState(dockState);
        }

        public new void Hide()
        {
            base.Hide();
            SetState(DockState.Hidden);
        }

        private void SetState(DockState state)
        {
            if (m_state == state) { return; }
            m_state = state;
            DockStateChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && HideOnClose && e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            DockPanel?.Unregister(this);
            base.OnFormClosed(e);
        }
    }
}
