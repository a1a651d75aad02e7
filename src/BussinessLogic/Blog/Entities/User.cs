/*
 * Holds the single account's user name and password. The blog creation routine stores the password
 * in encrypted form.
 */
namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    public class User
    {
        private string _Username;

        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        private string _Password;

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
    }
}
