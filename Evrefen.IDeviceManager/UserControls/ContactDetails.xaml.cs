/*
 * A WPF user control that holds one PersonModel in a dependency property, so the contact it shows
 * can be set or bound from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Evrefen.iDeviceManager.Models;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for ContactDetails.xaml
    /// </summary>
    public partial class ContactDetails : UserControl
    {
        /// <summary>
        /// The registered name "Person" must match the wrapper property below for XAML to resolve
        /// it.
        /// </summary>
        public static readonly DependencyProperty PersonProperty =
            DependencyProperty.Register("Person", typeof (PersonModel), typeof (ContactDetails), new PropertyMetadata(default(PersonModel)));

        public PersonModel Person
        {
            // WPF bindings call GetValue and SetValue directly, so logic added to this getter or
            // setter would not run for bound values.
            get { return (PersonModel) GetValue(PersonProperty); }
            set { SetValue(PersonProperty, value); }
        }

        public ContactDetails()
        {
            InitializeComponent();
        }
    }
}
