/*
 * Replaces plain-text passwords in two data contexts with their encrypted form.
 * EncryptSystemPasswords first handles the Password rows of the settings table, then the language
 * passwords. Each step decides from the stored length whether the values are still plain text. A
 * failure in the first step returns before the second step runs.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;

public class PasswordUtil
{
    private readonly DataContext _dbcontext;
    private readonly LanguagesContext _langcontext;

    public PasswordUtil(DataContext context, LanguagesContext language)
    {
        _dbcontext = context;
        _langcontext = language;

    }

    /// <summary>
    /// As async void, callers cannot await it or observe its exceptions, so every failure is caught
    /// and logged here. Values produced by PasswordEncryptAes are at least 64 hex characters (16 IV
    /// bytes plus one 16-byte block), which is why short stored values are taken as plain text.
    /// </summary>
    public async void EncryptSystemPasswords()
    {
        bool consoleMissing = false;
        try
        {
            var cSettings = await _dbcontext.Settings.FirstOrDefaultAsync(x => x.Key == "Password" && x.Group == "ConsoleSettings");
            // A missing console row or a null text marks the settings as not yet encrypted.
            if ((cSettings == null) || (cSettings.ValueText == null))
            {
                consoleMissing = true;
            }
            var sSettingsList = await _dbcontext.Settings.Where(x => x.Key == "Password").ToListAsync();
            // Encrypts only when some Password row exists and the console password is either
            // absent or 6 to 9 characters long; an encrypted value of 64 or more characters fails
            // this test. When the console row is missing, the short-circuit means its ValueText is
            // never read.
            if ((sSettingsList.Count > 0) && (consoleMissing || ((cSettings.ValueText.Length >= 6) && (cSettings.ValueText.Length <= 9))))
            {
                foreach (Settings set in sSettingsList)
                {
                    // No password argument is passed, so each row is encrypted with its own random
                    // IV.
                    string val = set.ValueText.ToString();
                    string enc = SecurityUtil.PasswordEncryptAes(val);
                    set.ValueText = enc;
                }
                // The two new rows are added after the loop with their texts as given. They are
                // saved by the same SaveChangesAsync call as the encrypted rows.
                if (consoleMissing)
                {
                    Settings consoleS = new Settings
                    {
                        Group = "ConsoleSettings",
                        Key = "Password",
                        ValueInt = 0,
                        ValueReal = 0,
                        ValueText = "CONSOLE_PASSWORD_PLACEHOLDER",
                    };
                    await _dbcontext.AddAsync(consoleS);
                    cSettings = consoleS;

                    Settings forecourtS = new Settings
                    {
                        Group = "IFSF",
                        Key = "Password",
                        ValueInt = 0,
                        ValueReal = 0,
                        ValueText = "IFSF_PASSWORD_PLACEHOLDER",
                    };
                    await _dbcontext.AddAsync(forecourtS);

                }

                await _dbcontext.SaveChangesAsync();
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" System pwd database encrypted");
            }
        }
        catch (DbUpdateConcurrencyException ex)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" System pwd encryption failed, database error "+ex.Message);
            return;
        }
        catch (Exception ex)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" System pwd encryption failed, error  "+ex.Message);
            return;
        }
        try
        {
            // Language 0 acts as the marker: a password of exactly 8 characters is taken as plain
            // text. If that row is missing, the null access ends in the general catch and is
            // logged.
            var Lang1 = await _langcontext.Languages.FirstOrDefaultAsync(x => x.Id == 0);

            if ((Lang1!.Password.Length == 8)) //plain text
            {
                var langList = await _langcontext.Languages.ToListAsync();
                if (langList.Count == 0)
                {
                    return;
                }
                // All language rows are encrypted together and saved in one call.
                foreach (Languages lang in langList)
                {
                    string pwd = lang.Password.ToString();
                    string pwdEnc = SecurityUtil.PasswordEncryptAes(pwd);
                    lang.Password = pwdEnc;
                }

                await _langcontext.SaveChangesAsync();
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" Language pwd database encrypted");
            }
        }
        catch (DbUpdateConcurrencyException ex)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" Language pwd encryption failed, database error "+ex.Message);
            return;
        }
        catch (Exception ex)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" Language pwd encryption failed, error  "+ex.Message);
            return;
        }
    }
}
