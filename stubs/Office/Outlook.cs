// Stands in for Microsoft.Office.Interop.Outlook: Outlook with one explorer and its mails held in
// memory. A mail is read from and saved to a real file (.msg through MsgKit, .eml as MIME through
// MimeKit); Display opens it in an inspector, which becomes the active one; Send raises ItemSend,
// whose handlers may cancel the send.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using MimeKit;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Imitates the Outlook object model in memory. Mails are created, displayed, sent and saved
    /// through the application, which tracks the active inspector and raises ItemSend. Saving and
    /// loading both pass through a MimeKit message, so a mail keeps only what MIME carries across a
    /// save and load: sender, recipients, subject, text and HTML bodies, attachments, and an
    /// X-Unsent header that marks mails not yet sent.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlSaveAsType
    {
        olMSG = 3
    }

    public enum OlEditorType
    {
        olEditorText = 1,
        olEditorHTML = 2,
        olEditorRTF = 3,
        olEditorWord = 4
    }

    public enum OlMailRecipientType
    {
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    public delegate void ItemSendEventHandler(object Item, ref bool Cancel);

    /// <summary>The Outlook application: its explorer, the active inspector, the account it sends with, and its events.</summary>
    public class _Application
    {
        private Inspector activeInspector;

        public _Application()
        {
            Explorers = new Explorers();
            Session = new NameSpace(this);
            // The sending account is fixed to the local user name at localhost, unlike Outlook,
            // which uses the account configured in the profile.
            Account = new Account(Environment.UserName, Environment.UserName + "@localhost");
        }

        public Explorers Explorers { get; }

        public NameSpace Session { get; }

        internal Account Account { get; }

        public event ItemSendEventHandler ItemSend;
        public event Action<Inspector> NewInspector;

        public Explorer ActiveExplorer()
        {
            return Explorers.Item(1);
        }

        /// <summary>The inspector last opened, or null when none is open.</summary>
        public Inspector ActiveInspector()
        {
            return activeInspector;
        }

        /// <summary>A new, unsent mail.</summary>
        public object CreateItem(OlItemType ItemType)
        {
            // ItemType is ignored and a mail is always returned, unlike Outlook, which creates an
            // item of the requested type.
            return new MailItem(this);
        }

        internal void Display(Inspector inspector)
        {
            activeInspector = inspector;
            NewInspector?.Invoke(inspector);
        }

        /// <summary>Raises ItemSend; true when no handler cancelled. The sent mail's inspector closes.</summary>
        internal bool Send(MailItem item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            if (!cancel && activeInspector != null && activeInspector.CurrentItem == item)
                activeInspector = null;
            return !cancel;
        }
    }

    public class Application : _Application
    {
    }

    public class NameSpace
    {
        private readonly _Application app;

        internal NameSpace(_Application app)
        {
            this.app = app;
        }

        /// <summary>Reads a .msg or .eml file into a mail.</summary>
        public object OpenSharedItem(string Path)
        {
            return MailItem.Load(app, Path);
        }
    }

    public class Account
    {
        internal Account(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }

        public string DisplayName { get; }

        public string SmtpAddress { get; }
    }

    public class Explorers
    {
        private readonly List<Explorer> list = new List<Explorer> { new Explorer() };

        public int Count => list.Count;

        public Explorer Item(object Index)
        {
            return list[Convert.ToInt32(Index) - 1];
        }
    }

    /// <summary>A window showing a folder, with the items the user selected in it.</summary>
    public class _Explorer
    {
        public Selection Selection { get; } = new Selection();

        public void AddToSelection(object Item)
        {
            Selection.list.Add(Item);
        }

        public void ClearSelection()
        {
            Selection.list.Clear();
        }
    }

    public class Explorer : _Explorer
    {
    }

    public class Selection : IEnumerable
    {
        internal readonly List<object> list = new List<object>();

        public int Count => list.Count;

        public object Item(object Index)
        {
            return list[Convert.ToInt32(Index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>A window showing one item. Outlook edits every item with the Word editor.</summary>
    public class _Inspector
    {
        internal _Inspector(object item)
        {
            CurrentItem = item;
        }

        public object CurrentItem { get; }

        public OlEditorType EditorType => OlEditorType.olEditorWord;

        public CommandBars CommandBars { get; } = new CommandBars();
    }

    public class Inspector : _Inspector
    {
        internal Inspector(object item) : base(item)
        {
        }
    }

    /// <summary>A mail held in memory. Body is the text of HTMLBody when the mail has one.</summary>
    public class MailItem
    {
        private readonly _Application app;
        private string body;
        private string html;

        internal MailItem(_Application app)
        {
            this.app = app;
            SendUsingAccount = app.Account;
            SenderName = app.Account.DisplayName;
            SenderEmailAddress = app.Account.SmtpAddress;
        }

        public string Subject { get; set; }

        public string Body
        {
            get { return html != null ? WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, @"<(br|/p|/div)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase), "<[^>]*>", "")).TrimEnd() : body ?? ""; }
            set { body = value; html = null; }
        }

        public string HTMLBody
        {
            get { return html ?? "<p>" + WebUtility.HtmlEncode(body ?? "") + "</p>"; }
            set { html = value; }
        }

        public string To
        {
            get { return Recipients.Names(OlMailRecipientType.olTo); }
            set { Recipients.Set(OlMailRecipientType.olTo, value); }
        }

        public string CC
        {
            get { return Recipients.Names(OlMailRecipientType.olCC); }
            set { Recipients.Set(OlMailRecipientType.olCC, value); }
        }

        public string BCC
        {
            get { return Recipients.Names(OlMailRecipientType.olBCC); }
            set { Recipients.Set(OlMailRecipientType.olBCC, value); }
        }

        public string SenderName { get; private set; }

        public string SenderEmailAddress { get; private set; }

        /// <summary>When the mail arrived; Outlook's "none" date (4501-01-01) for a mail not received.</summary>
        public DateTime ReceivedTime { get; private set; } = new DateTime(4501, 1, 1);

        public bool Sent { get; private set; }

        public Account SendUsingAccount { get; set; }

        public Attachments Attachments { get; } = new Attachments();

        public Recipients Recipients { get; } = new Recipients();

        /// <summary>Opens the mail in a new inspector, which becomes the active one.</summary>
        public void Display(object Modal = null)
        {
            // Modal is ignored and the call returns at once, whereas in Outlook Display(true)
            // waits until the window is closed.
            app.Display(new Inspector(this));
        }

        /// <summary>Sends the mail unless an ItemSend handler cancels it.</summary>
        public void Send()
        {
            Sent = app.Send(this);
        }

        /// <summary>Writes the mail, with its attachments, as a .eml (MIME) file when Path ends in .eml,
        /// otherwise as an Outlook .msg file.</summary>
        public void SaveAs(string Path, object Type = null)
        {
            MimeMessage m = new MimeMessage();
            m.From.Add(new MailboxAddress(SenderName, SenderEmailAddress));
            foreach (Recipient r in Recipients)
                (r.Type == (int)OlMailRecipientType.olCC ? m.Cc : r.Type == (int)OlMailRecipientType.olBCC ? m.Bcc : m.To).Add(new MailboxAddress(r.Name, r.Address));
            m.Subject = Subject ?? "";
            if (Sent)
                m.Date = ReceivedTime;
            else
                m.Headers.Add("X-Unsent", "1");
            BodyBuilder builder = new BodyBuilder { TextBody = Body, HtmlBody = html };
            foreach (Attachment a in Attachments)
                builder.Attachments.Add(a.FileName, a.data);
            m.Body = builder.ToMessageBody();
            using (FileStream file = File.Create(Path))
            {
                // The format is chosen by the file extension and Type is ignored, unlike Outlook,
                // whose SaveAs writes the format named by Type.
                if (Path.EndsWith(".eml", StringComparison.OrdinalIgnoreCase))
                {
                    m.WriteTo(file);
                }
                else
                {
                    MemoryStream eml = new MemoryStream();
                    m.WriteTo(eml);
                    eml.Position = 0;
                    MsgKit.Converter.ConvertEmlToMsg(eml, file);
                }
            }
        }

        internal static MailItem Load(_Application app, string path)
        {
            MimeMessage m;
            using (FileStream file = File.OpenRead(path))
            {
                MemoryStream eml = new MemoryStream();
                if (path.EndsWith(".eml", StringComparison.OrdinalIgnoreCase))
                    file.CopyTo(eml);
                else
                    MsgKit.Converter.ConvertMsgToEml(file, eml);
                eml.Position = 0;
                m = MimeMessage.Load(eml);
            }
            MailboxAddress from = m.From.Mailboxes.FirstOrDefault();
            MailItem item = new MailItem(app) { Subject = m.Subject, body = m.TextBody, html = m.HtmlBody, Sent = m.Headers["X-Unsent"] != "1" };
            if (item.Sent)
                item.ReceivedTime = m.Date.LocalDateTime;
            item.SenderName = from?.Name;
            item.SenderEmailAddress = from?.Address;
            item.Recipients.Add(m.To.Mailboxes, OlMailRecipientType.olTo);
            item.Recipients.Add(m.Cc.Mailboxes, OlMailRecipientType.olCC);
            item.Recipients.Add(m.Bcc.Mailboxes, OlMailRecipientType.olBCC);
            foreach (MimePart part in m.Attachments.OfType<MimePart>())
            {
                MemoryStream content = new MemoryStream();
                part.Content.DecodeTo(content);
                item.Attachments.Add(part.FileName, content.ToArray());
            }
            return item;
        }
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> list = new List<Recipient>();

        public int Count => list.Count;

        public Recipient this[object Index] => list[Convert.ToInt32(Index) - 1];

        /// <summary>Adds a To recipient, given as "address" or "name &lt;address&gt;".</summary>
        public Recipient Add(string Name)
        {
            Recipient r = MailboxAddress.TryParse(Name, out MailboxAddress a) ? new Recipient(a) : new Recipient(Name, Name);
            list.Add(r);
            return r;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        internal void Add(IEnumerable<MailboxAddress> addresses, OlMailRecipientType type)
        {
            foreach (MailboxAddress a in addresses)
                list.Add(new Recipient(a) { Type = (int)type });
        }

        internal string Names(OlMailRecipientType type)
        {
            return string.Join("; ", list.Where(r => r.Type == (int)type).Select(r => r.Name));
        }

        internal void Set(OlMailRecipientType type, string names)
        {
            list.RemoveAll(r => r.Type == (int)type);
            foreach (string name in (names ?? "").Split(';').Select(n => n.Trim()).Where(n => n != ""))
                Add(name).Type = (int)type;
        }
    }

    public class Recipient
    {
        internal Recipient(MailboxAddress a) : this(string.IsNullOrEmpty(a.Name) ? a.Address : a.Name, a.Address)
        {
        }

        internal Recipient(string name, string address)
        {
            Name = name;
            Address = address;
            Type = (int)OlMailRecipientType.olTo;
        }

        public string Name { get; }

        public string Address { get; }

        /// <summary>An OlMailRecipientType value.</summary>
        public int Type { get; set; }
    }

    public class Attachments : IEnumerable
    {
        internal readonly List<Attachment> list = new List<Attachment>();

        public int Count => list.Count;

        public Attachment this[object Index] => list[Convert.ToInt32(Index) - 1];

        /// <summary>Attaches a copy of the file Source.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Type, Position and DisplayName are ignored, so every attachment is a copy named
            // after the source file, unlike Outlook, which honours these arguments.
            return Add(Path.GetFileName((string)Source), File.ReadAllBytes((string)Source));
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        internal Attachment Add(string fileName, byte[] data)
        {
            Attachment a = new Attachment(this, fileName, data);
            list.Add(a);
            return a;
        }
    }

    public class Attachment
    {
        private readonly Attachments owner;
        internal readonly byte[] data;

        internal Attachment(Attachments owner, string fileName, byte[] data)
        {
            this.owner = owner;
            this.data = data;
            FileName = fileName;
        }

        public string FileName { get; }

        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, data);
        }

        public void Delete()
        {
            owner.list.Remove(this);
        }
    }
}
