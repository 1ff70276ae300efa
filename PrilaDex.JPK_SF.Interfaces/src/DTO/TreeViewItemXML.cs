/*
 * Holds one node of a checkable tree whose nodes carry XML elements, and raises PropertyChanged
 * plus its own Expanded, Selected and Checked events so a bound view can follow it. The check
 * state has three values: setting a node to true or false pushes that value down through its
 * children. Each change to a leaf recounts its siblings to set the parent to true, false or null,
 * and this walks up through Parent to the root. Childs and Parent are separate properties, so
 * callers must set both for the changes to reach every node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class TreeViewItemXML : INotifyPropertyChanged
    {
        // Events        
        public event PropertyChangedEventHandler PropertyChanged;

        // Callback
        public delegate void ExpandedHandler(object sender, bool isExpanded);
        public delegate void SelectedHandler(object sender, bool isSelected);
        public delegate void CheckedHandler(object sender, bool? isChecked);
        public event ExpandedHandler Expanded;
        public event SelectedHandler Selected;
        public event CheckedHandler Checked;

        // Fields
        private List<TreeViewItemXML> _childs = new List<TreeViewItemXML>();
        private string _name;
        private string _header;
        /// <summary>
        /// Starts unchecked, so a new node counts as false when its parent's children are tallied.
        /// </summary>
        private bool? _isChecked = false;
        private XElement _tag;
        private object _toolTip;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isVisible;
        private string _nodePath;
        private TreeViewItemXML _parent;

        // Properties
        public List<TreeViewItemXML> Childs
        {
            get { return _childs; }
            set
            {
                _childs = value;
                FirePropertyChanged("Childs");
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                FirePropertyChanged("IsExpanded");

                // Expanded fires on every assignment, even when the value is unchanged, unlike
                // IsChecked, IsVisible and NodePath, which fire only on a real change.
                if (Expanded != null)
                    Expanded(this, _isExpanded);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                FirePropertyChanged("IsSelected");

                if (Selected != null)
                    Selected(this, _isSelected);
            }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Only real changes propagate, which ends the recursion between a parent and its
                // children.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    // Propagation runs before the Checked event and PropertyChanged, so listeners
                    // see the tree already updated.
                    OnIsCheckedPropertyChanged(this, _isChecked);

                    if (Checked != null)
                        Checked(this, _isChecked);

                    FirePropertyChanged("IsChecked");
                }
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Compares through the property, which returns the field, so assigning the current
                // value raises nothing.
                if (IsVisible != value)
                {
                    _isVisible = value;
                    FirePropertyChanged("IsVisible");
                }
            }
        }

        public TreeViewItemXML Parent
        {
            get { return _parent; }
            set
            {
                // Setting Parent does not add this node to the parent's Childs. The upward recount
                // reads parent.Childs, so both links have to be set.
                _parent = value;
                FirePropertyChanged("Parent");
            }
        }

        private void OnIsCheckedPropertyChanged(TreeViewItemXML treeViewItemXml, bool? newValue)
        {
            // A parent set to true or false pushes that value down to every child. A null value
            // does not, so the indeterminate state set by a child leaves its siblings alone.
            if (treeViewItemXml != null && treeViewItemXml.Childs.Count > 0 && newValue.HasValue)
            {
                foreach (TreeViewItemXML element in treeViewItemXml.Childs)
                {
                    // Each child's own setter runs in turn, and a leaf child recounts its siblings
                    // at once. Take a parent set to true over three false leaves. The first child
                    // makes the tally one true and two false, so the parent drops to null. The
                    // third child makes all three true, so the parent returns to true. That pushes
                    // true down again but changes no child.
                    this.SetIsChecked(element, newValue, true);
                }
            }
            else if (treeViewItemXml != null && treeViewItemXml.Childs.Count == 0)
            {
                int parentChildrenTrueCount = 0;
                int parentChildrenFalseCount = 0;
                TreeViewItemXML parent = treeViewItemXml.Parent;
                if (parent != null)
                {
                    // In the true branch only a ticked sibling counts as ticked, so a parent whose
                    // children are all true becomes true.
                    if (this.IsChecked == null || this.IsChecked == false)
                    {
                        parentChildrenTrueCount = parent.Childs.Where(x => x.IsChecked == true).Count();
                        parentChildrenFalseCount = parent.Childs.Where(x => x.IsChecked == false).Count();
                    }
                    else
                    {
                        parentChildrenTrueCount = parent.Childs.Where(x => x.IsChecked == true).Count();
                        parentChildrenFalseCount = parent.Childs.Where(x => x.IsChecked == false).Count();
                    }
                    // Exact counts decide the state. With three children, three true gives true
                    // and three false gives false. Any mix, or any null child, gives null.
                    if (parentChildrenTrueCount == parent.Childs.Count)//przypadek gdzie nie istnieje element false                    
                        this.SetIsChecked(parent, true);
                    else if (parentChildrenFalseCount == parent.Childs.Count)//przypadek gdzie nie istnieje undefined oraz true
                        this.SetIsChecked(parent, false);
                    else
                        this.SetIsChecked(parent, null);
                }
            }
        }

        /// <summary>
        /// Sets the value, then recomputes upward using this leaf's IsChecked, not the value of the
        /// element, to pick the counting rule.
        /// </summary>
        private void SetIsChecked(TreeViewItemXML element, bool? isChecked)
        {
            // Assigning through the property runs the element's own setter. An unchanged value
            // stops there, while a changed one propagates as usual before the recount below.
            element.IsChecked = isChecked;
            TreeViewItemXML parent = element.Parent;
            // Each call climbs one level, and the recursion stops at the root, whose Parent is
            // null.
            if (parent != null)
            {
                int parentChildrenTrueCount = 0;
                int parentChildrenFalseCount = 0;
                if (this.IsChecked == null || this.IsChecked == false)
                {
                    parentChildrenTrueCount = parent.Childs.Where(x => x.IsChecked == true).Count();
                    parentChildrenFalseCount = parent.Childs.Where(x => x.IsChecked == false).Count();
                }
                else
                {
                    parentChildrenTrueCount = parent.Childs.Where(x => x.IsChecked == true).Count();
                    parentChildrenFalseCount = parent.Childs.Where(x => x.IsChecked == false).Count();
                }
                if (parentChildrenTrueCount == parent.Childs.Count)
                    this.SetIsChecked(parent, true);
                else if (parentChildrenFalseCount == parent.Childs.Count)
                    this.SetIsChecked(parent, false);
                else
                    this.SetIsChecked(parent, null);
            }
        }


        /// <summary>
        /// Overload used for downward propagation; it skips the upward recount, because each
        /// child's own setter handles the rest.
        /// </summary>
        private void SetIsChecked(TreeViewItemXML element, bool? isChecked,bool ok)
        {
            element.IsChecked = isChecked;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                FirePropertyChanged("Header");
            }
        }

        public XElement Tag
        {
            get { return _tag; }
            set
            {
                _tag = value;
                FirePropertyChanged("Tag");
            }
        }

        public object ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public string NodePath
        {
            get { return _nodePath; }
            set
            {
                // Strings compare by value here, so assigning an equal path raises no event.
                if (_nodePath != value)
                {
                    _nodePath = value;
                    FirePropertyChanged("NodePath");
                }
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Raises nothing when no handler is attached; every property setter in the class
                // reports its change through here.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
