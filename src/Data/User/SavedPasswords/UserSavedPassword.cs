/*
 * Keeps the last login name and a string-to-string dictionary keyed by user name; the dictionary
 * is created empty once and has no setter, so callers edit it in place.
 */
using System;
using System.Collections.Generic;

namespace FenneDor.Data.User.SavedPasswords
{
    public class UserSavedPassword
    {
        private String lastUser;
        private Dictionary<String, String> userPasswordList;

        public UserSavedPassword()
        {
            lastUser = "";
            userPasswordList = new Dictionary<String, String>();
        }

        public String LastLogin
        {
            get { return lastUser; }
            set { lastUser = value; }
        }

        public Dictionary<String, String> UserPasswordList
        {
            get { return userPasswordList; }
        }
    }
}
