/*
 * Tracks who is logged in as a stack of user and form pairs, so a form can switch to another user
 * and the previous user comes back when that form closes. Change pushes a pair and Restore pops
 * it. Every query reads the top pair and gives empty, zero, false or null when the stack is empty.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Users.Entities;

namespace Users
{
    public class CurrentUser
    {
        public static DBSettings RemoteUsersDB = null;
        public static DBSettings LocalUsersDB = null;

        /// <summary>
        /// Example: Change(A, f1) then Change(B, f2) makes B current. A later Change(C, f2)
        /// replaces B because f2 is on top, and Restore(f2) then brings A back.
        /// </summary>
        private static readonly Stack<UserAndForm> userStack = new Stack<UserAndForm>();

        public static DateTime LastAuthorization = DateTime.Now;

        public static int MinPasswdLength = 0;
        public static int PasswdExpirationPeriodDays = 0;

        public static AuthorizedAs AuthorizedAs;

        public static void Change(User newUser, Form currentForm)
        {
            if (userStack.Count > 0)
            {
                // Only the top pair is checked, so a form deeper in the stack keeps its entry and
                // a new pair is pushed above it.
                if (userStack.Peek().Form == currentForm) userStack.Pop();
            }

            userStack.Push(new UserAndForm(newUser, currentForm));
        }

        public static bool Restore(Form formBeingClosed)
        {
            if (userStack.Count > 0)
            {
                // Closing a form that is not on top leaves the stack unchanged and returns false.
                if (userStack.Peek().Form == formBeingClosed)
                {
                    userStack.Pop();
                    return true;
                }
            }

            return false;
        }

        public static User User()
        {
            return userStack.Count > 0 ? userStack.Peek().User : null;
        }

        public static string UserName()
        {
            return User() != null ? User().UserName : string.Empty;
        }

        /// <summary>
        /// The current user encoded as stored with a batch, with the legalizator who approved it
        /// (see User.ToEncodedStr); empty when nobody is logged in.
        /// </summary>
        public static string GetEncodedString(string legalizator)
        {
            return User() != null ? User().ToEncodedStr(legalizator) : string.Empty;
        }

        public static int Number()
        {
            return User() != null ? User().Number : 0;
        }

        public static bool IsPowerUser()
        {
            return User() != null ? User().IsPowerUser() : false;
        }

        public static bool IsMemberOf(GID groupId)
        {
            return User() != null ? User().IsMemberOf(groupId) : false;
        }

        public static bool IsMemberOf(GID[] groupIds)
        {
            // With nobody logged in, only a null group list counts as a match.
            return User() != null ? User().IsMemberOf(groupIds) : (groupIds == null);
        }
    }
}
