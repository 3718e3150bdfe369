/*
 * Pairs a user with the form that made them current; both fields are read-only once built.
 */
using Users.Entities;
using Common;
using System.Windows.Forms;

namespace Users
{
    internal class UserAndForm
    {
        public readonly User User;
        public readonly Form Form;

        public UserAndForm(User user, Form form)
        {
            User = user;
            Form = form;
        }
    }
}
