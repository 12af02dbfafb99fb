using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        /// <summary>The sign-in stand-ins' test user (data.json signin_user).</summary>
        const string SignInEmail = "player@example.com";

        /// <summary>
        /// Creates the account over plain HTTP rather than through the game, so the player can only
        /// reach it by logging in. The username is always "player". Wait() blocks until the
        /// response arrives, so the account exists before the game sends its first request.
        /// </summary>
        static void Register(Game game, string email, string password)
        {
            // A using declaration disposes the client when the method returns.
            using var client = new HttpClient();
            var body = "{\"email\":\"" + email + "\",\"password\":\"" + password + "\",\"username\":\"player\"}";
            client.PostAsync(game.Url + "/api/v1/users/register", new StringContent(body, Encoding.UTF8, "application/json")).Wait();
        }

        /// <summary>
        /// Connects the two sides of a login: it takes the token the game stored in PlayerPrefs and
        /// asks the server which user owns it.
        /// </summary>
        static GameServer.User SignedInUser(Game game) => game.State.FindUserByToken(PlayerPrefsHelper.GetToken());

        [Fact]
        public void EmailLoginChecksFieldsShowsTheServerErrorThenOpensTheMap()
        {
            using var game = new Game();
            Register(game, "anna@example.com", "secret1");
            // Pressing login with both fields empty is stopped by the game's own check. The toast
            // shows a localization key, not server text.
            game.Run("wait", "call WelcomeScreen.OnLoginClick", "call LoginFormScreen.OnLoginClick");
            Assert.Contains("toast warning: login_email_and_pass_must_fill_err_txt", game.Show());
            game.Run("set LoginFormScreen.emailInputField anna@example.com", "set LoginFormScreen.passwordInputField wrong",
                     "call LoginFormScreen.OnLoginClick", "wait");
            // The server's error message reaches the toast word for word. Compare this with the
            // localization key used for the empty-field check.
            Assert.Contains("toast warning: Wrong e-mail or password", game.Show());
            game.Run("set LoginFormScreen.passwordInputField secret1", "call LoginFormScreen.OnLoginClick", "wait");
            var screen = game.Show();
            Assert.Contains("screen: MapScreen", screen);
            Assert.DoesNotContain(PlayerPrefsHelper.GetToken(), screen); // the welcome screen below no longer toasts it
            // The login is confirmed twice: the e-mail is saved locally, and the saved token
            // resolves to anna's account on the server.
            Assert.Equal("anna@example.com", PlayerPrefsHelper.GetEmail());
            Assert.Equal("anna@example.com", SignedInUser(game).Email);
        }

        [Fact]
        public void BadEmailFormatIsRefusedBeforeAnyRequest()
        {
            using var game = new Game();
            // The address has no '@', so the format check refuses it.
            game.Run("wait", "call WelcomeScreen.OnLoginClick", "set LoginFormScreen.emailInputField anna.example.com",
                     "set LoginFormScreen.passwordInputField secret1", "call LoginFormScreen.OnLoginClick", "wait");
            Assert.Contains("toast error: login_email_format_incorrect_err_txt", game.Show());
            // No login request appears in the server log, which proves the format check runs in
            // the game before anything is sent.
            Assert.Equal(0, game.State.Log.Count("/api/v1/users/login"));
        }

        /// <summary>
        /// The provider name builds the handler's name, and the network name is the key on the
        /// server. For example, ("Google", "google") calls SocialMediaWidget.OnGoogleClick and
        /// expects SocialIds["google"].
        /// </summary>
        [Theory]
        [InlineData("Facebook", "facebook")]
        [InlineData("Google", "google")]
        [InlineData("Twitter", "twitter")]
        public void SocialLoginOfARegisteredPlayerOpensTheMap(string provider, string network)
        {
            using var game = new Game();
            Register(game, SignInEmail, "secret1");
            // The extra waits let the asynchronous social sign-in, the login and the map load all
            // finish before Show is read.
            game.Run("wait", "call WelcomeScreen.OnLoginClick", "call SocialMediaWidget.On" + provider + "Click", "wait", "wait", "wait");
            Assert.Contains("screen: MapScreen", game.Show());
            var user = SignedInUser(game);
            Assert.Equal(SignInEmail, user.Email);
            Assert.Equal(SignInEmail, PlayerPrefsHelper.GetEmail());
            // A successful social login stores the provider's id on the server account under the
            // network key.
            Assert.True(user.SocialIds.ContainsKey(network));
        }

        /// <summary>
        /// No account is registered here. Facebook sends the player into the registration steps,
        /// while Google and Twitter only show an error key. In both cases no e-mail is saved
        /// locally.
        /// </summary>
        [Theory]
        [InlineData("Facebook", "screen: RegistrationStepsScreen")]
        [InlineData("Google", "toast error: login_social_havenot_acc_err_txt")]
        [InlineData("Twitter", "toast error: login_social_havenot_acc_err_txt")]
        public void SocialLoginWithoutAnAccountTakesTheGamesOwnBranch(string provider, string shown)
        {
            using var game = new Game();
            game.Run("wait", "call WelcomeScreen.OnLoginClick", "call SocialMediaWidget.On" + provider + "Click", "wait", "wait", "wait");
            Assert.Contains(shown, game.Show());
            Assert.True(string.IsNullOrEmpty(PlayerPrefsHelper.GetEmail()));
        }

        [Fact]
        public void SignUpThroughFacebookFillsTheFieldsAndLinksTheAccount()
        {
            using var game = new Game();
            // The test picks a category and enters a store name in quotes because it contains a
            // space. It then jumps straight to step 6, where Facebook fills the final form.
            game.Run("wait", "call WelcomeScreen.ShowRegistrationScreen", "wait", "call CategoryItem[2].OnItemClick", "call CarouselDetailWidget.OnChooseToggle true",
                     "set StoreNameWidget.storeNameInputField \"Phone Spot\"", "call StoreNameWidget.OnConfirmClick", "wait",
                     "call RegistrationStepsScreen.SetCurrentStep 6 true", "call SocialMediaWidget.OnFacebookClick", "wait", "wait");
            var screen = game.Show();
            Assert.Contains("finalizeWidget/emailInputField: InputField \"" + SignInEmail + "\"", screen);
            Assert.Contains("finalizeWidget/userInputField: InputField \"Test Player\"", screen);
            // The register button is pressed again after the terms popup is confirmed, and only
            // then does the shop open.
            game.Run("set FinalizeRegistrationWidget.passwordInputField secret1", "call FinalizeRegistrationWidget.OnRegisterAndStartClick",
                     "call TermsAndConditionsPopup.OnConfirmButtonClick", "call FinalizeRegistrationWidget.OnRegisterAndStartClick", "wait", "wait 3.5", "wait");
            Assert.Contains("_shopName: \"Phone Spot\"", game.Show());
            var user = SignedInUser(game);
            Assert.Equal(SignInEmail, user.Email);
            // Single() requires exactly one shop, and that shop must belong to the new user.
            Assert.Equal(user.Id, game.State.Shops.Single().UserId);
            // Exactly one user carries this Facebook id, so the sign-up linked the account instead
            // of creating a second one.
            Assert.Single(game.State.Users, u => u.SocialIds.TryGetValue("facebook", out var id) && id == user.SocialIds["facebook"]);
        }

        [Fact]
        public void ForgotPasswordRefusesAnUnknownEmailThenSendsTheLink()
        {
            using var game = new Game();
            Register(game, "anna@example.com", "secret1");
            // ForgotPasswordScreen's field is never set before the first send, so the address
            // typed into the login form is the one that gets checked.
            game.Run("wait", "call WelcomeScreen.OnLoginClick", "set LoginFormScreen.emailInputField nobody@example.com",
                     "call LoginFormScreen.OnForgotPassClick", "call ForgotPasswordScreen.OnSendResetPasswordClick", "wait");
            Assert.Contains("toast warning: No account with this e-mail", game.Show());
            game.Run("set ForgotPasswordScreen.emailInputField anna@example.com", "call ForgotPasswordScreen.OnSendResetPasswordClick", "wait");
            Assert.Contains("toast info: recovery_passwrod_success_message", game.Show());
            // The list holds exactly one address, so the unknown address produced no mail and the
            // known one produced one.
            Assert.Equal(new[] { "anna@example.com" }, game.State.PasswordResetMails);
        }
    }
}
