/*
 * A dialog over a working list built from Clone results of ContactsManager's contacts. The list
 * box shows their names, the property grid edits the selected one, and Add and Delete change only
 * the working list. Every change goes through RefreshList, which rebinds the list and reselects a
 * contact. ContactsManager.UpdateContacts receives the working list only when OK is clicked;
 * Cancel never calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation.Contacts;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The contacts a report names as company or client: add, edit (on copies) and delete them,
    /// pick one. OK saves the edited list through ContactsManager and returns the selected
    /// contact.
    /// </summary>
    public class ContactsManagementForm : Form
    {
        private readonly List<Contact> _contacts;
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
        private readonly PropertyGrid _details = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public ContactsManagementForm()
        {
            Text = Properties.Resources.ContactsTitle;
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            _contacts = ContactsManager.Instance.Settings.Contacts.Select(c => c.Clone()).ToList();

            var add = new Button { Text = Properties.Resources.ContactsAdd, AutoSize = true };
            var delete = new Button { Text = Properties.Resources.ContactsDelete, AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // With right-to-left flow the first control added sits at the right, so the row reads
            // Add, Delete, OK, Cancel from left to right.
            buttons.Controls.AddRange(new Control[] { cancel, ok, delete, add });
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_list);
            split.Panel2.Controls.Add(_details);
            // The split is added before the bottom panel because WinForms docks controls from the
            // end of the collection. The buttons take the bottom first and the split fills what is
            // left.
            Controls.Add(split);
            Controls.Add(buttons);

            _list.SelectedIndexChanged += (s, e) => _details.SelectedObject = _list.SelectedItem;
            // Refreshing after a property edit redraws the list so that a changed Name appears,
            // while the same contact stays selected.
            _details.PropertyValueChanged += (s, e) => RefreshList(_list.SelectedItem as Contact);
            add.Click += (s, e) =>
            {
                var contact = new Contact { Name = Properties.Resources.ContactsNew };
                _contacts.Add(contact);
                RefreshList(contact);
            };
            delete.Click += (s, e) =>
            {
                if (_list.SelectedItem is Contact contact)
                {
                    _contacts.Remove(contact);
                    // After a delete the first remaining contact is selected, or nothing when the
                    // list is now empty.
                    RefreshList(_contacts.FirstOrDefault());
                }
            };
            // This handler runs before the button's OK result closes the dialog, so the contacts
            // are saved before ShowDialog returns to the caller.
            ok.Click += (s, e) => ContactsManager.Instance.UpdateContacts(_contacts);
            RefreshList(_contacts.FirstOrDefault());
        }

        /// <summary>
        /// The contact selected when the dialog closed; null when the list is empty.
        /// </summary>
        public Contact SelectedItem => _list.SelectedItem as Contact;

        private void RefreshList(Contact select)
        {
            // Setting DataSource to null first forces a full rebind, and a fresh copy of the list
            // is bound each time. Clearing DataSource also clears DisplayMember, so it is set
            // again. A null select leaves nothing selected and empties the property grid.
            _list.DataSource = null;
            _list.DataSource = _contacts.ToList();
            _list.DisplayMember = "Name";
            _list.SelectedItem = select;
            _details.SelectedObject = select;
        }
    }
}
