/*
 * Stateless checks for account form fields, each returning an AccountManagementMessage that is
 * None when the value passes. Null fails every format check, and the match checks use ordinal
 * string equality.
 */
namespace DominoRun.Gui.AccountManagement
{
    public static class UserInputValidator
    {
        public static AccountManagementMessage CheckForValidUsername(string username)
        {
            return username == null || username.Length < 4 ? AccountManagementMessage.UsernameRequirements : AccountManagementMessage.None;
        }

        public static AccountManagementMessage CheckForValidAuthorName(string authorName)
        {
            return authorName == null || authorName.Length < 4 ? AccountManagementMessage.AuthorNameRequirements : AccountManagementMessage.None;
        }

        public static AccountManagementMessage CheckForValidEmail(string email)
        {
            if (email == null || email.Length < 8)
                return AccountManagementMessage.EmailRequirements;

            var atIndex = email.IndexOf('@');
            var lastDotIndex = email.LastIndexOf('.');

            if (atIndex == -1 || lastDotIndex == -1 || atIndex > lastDotIndex)
                return AccountManagementMessage.EmailRequirements;

            return AccountManagementMessage.None;
        }

        public static AccountManagementMessage CheckForIdenticalEmail(string email1, string email2)
        {
            return email1 != email2 ? AccountManagementMessage.EmailsDontMatch : AccountManagementMessage.None;
        }

        public static AccountManagementMessage CheckForValidPassword(string password)
        {
            // Requires six or more characters with at least one uppercase letter, one lowercase
            // letter and one digit; "Abc123" passes, and "abcdef1" fails for lack of an uppercase
            // letter.
            if (password == null || password.Length < 6)
                return AccountManagementMessage.PasswordRequirements;

            var containsUpper = false;
            var containsLower = false;
            var containsDigit = false;

            foreach (var character in password)
            {
                if (char.IsUpper(character))
                    containsUpper = true;

                if (char.IsLower(character))
                    containsLower = true;

                if (char.IsDigit(character))
                    containsDigit = true;
            }

            if (!containsUpper || !containsLower || !containsDigit)
                return AccountManagementMessage.PasswordRequirements;

            return AccountManagementMessage.None;
        }

        public static AccountManagementMessage CheckForIdenticalPasswords(string password1, string password2)
        {
            // Two nulls count as equal, so two unset fields raise no mismatch.
            return password1 != password2 ? AccountManagementMessage.PasswordsDontMatch : AccountManagementMessage.None;
        }
    }
}
