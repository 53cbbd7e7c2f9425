/*
 * Exposes three POST endpoints over the languages database. The first lists dictionary entries
 * with the texts for two chosen language columns. The second overwrites one entry's text for one
 * language. The third checks a submitted password against a language's stored password. Each
 * endpoint reads its parameters straight from the JSON body, so a missing property or a value of
 * the wrong type throws before any database work.
 */
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Valdelio.Controllers
{
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public class TranslationController : ApiForwarder
    {
        private readonly DataContext _context;
        private readonly LanguagesContext _languagesContext;

        public TranslationController(DataContext context, LanguagesContext language)
            : base("api/v1")
        {
            _context = context;
            _languagesContext = language;
        }

        [HttpPost("dictionaries")]
        public async Task<ActionResult> Dictionaries([FromBody] JsonElement body)
        {
            var sourceField = body.GetProperty("sourceIndex").GetInt16();
            var targetField = body.GetProperty("targetIndex").GetInt16();
           
            // Only entries with Type below 2 are kept, and this filter runs in the database. The
            // projection below runs in memory on the loaded list, because GetLang is a method on
            // the model.
            var dictionaries = await _languagesContext.Dictionaries.Where(x => x.Type < 2).ToListAsync();

            // Each item pairs both language texts for the same entry. For example, sourceIndex 0
            // and targetIndex 3 give source = GetLang(0) and target = GetLang(3).
            var items = from item in dictionaries
                  select new
                  {
                      id = item.Id,
                      type = item.Type,
                      source = item.GetLang(sourceField),
                      target = item.GetLang(targetField)
                  };

            return Ok(items);
        }

        [HttpPost("update_dictionary")]
        public async Task<ActionResult> PostUpdate([FromBody] JsonElement body)
        {
            var id = body.GetProperty("id").GetInt16();
            var text = body.GetProperty("text").GetString();
            var langIndex = body.GetProperty("langIndex").GetInt16();

            try
            {
                Dictionaries? dictionary = await _languagesContext.Dictionaries.FirstOrDefaultAsync(x => x.Id == id);
                // An id that matches no entry changes nothing and still ends in Ok.
                if (dictionary != null)
                {
                    dictionary.SetLang(langIndex, text);

                    await _languagesContext.SaveChangesAsync();
                }
            }
            catch (DbUpdateConcurrencyException ex)
            {
                // Concurrency failures and every other failure are both logged at Info level and
                // answered with a bare 400.
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, " Store language, database error " + ex.Message);
                return BadRequest();
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, " Store language, error  " + ex.Message);
                return BadRequest();
            }

            return Ok();
        }

        [HttpPost("authenticate_translation")]
        public async Task<ActionResult> PostAuth([FromBody] JsonElement body)
        {
            var langIndex = body.GetProperty("langIndex").GetInt16();
            var text = body.GetProperty("text").GetString();

            // langIndex is matched against the language Id, not a position in a list.
            var language = await _languagesContext.Languages.FirstOrDefaultAsync(x => x.Id == langIndex);
            if (language == null)
            {
                // This endpoint always answers 200 and reports its outcome in resp: 1 for an
                // unknown language, 2 for a mismatch and 0 for acceptance.
                return Ok(new { resp = "1", msg = "Language not available" });
            }
            else
            {
                // The submitted text goes through PasswordEncryptAes with the stored password as
                // its second argument. The password is accepted only when that result equals the
                // stored value exactly.
                var enc = SecurityUtil.PasswordEncryptAes(text, language?.Password);
                if (enc != language?.Password)
                {
                    return Ok(new { resp = "2", msg = "Wrong password" });
                }
                else
                {
                    return Ok(new { resp = "0", msg = "Password accepted" });
                }
            }
        }
    }
}
