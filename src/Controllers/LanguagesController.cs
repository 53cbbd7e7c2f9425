/*
 * Serves HTTP endpoints over a languages database: a language list with passwords blanked, one
 * type's translations for a language code as a key-sorted map, and intake of new source texts.
 * Posted text is stored only for loopback callers or users whose "id" claim is at least 1. Before
 * inserting, a process-wide lock guards the check for an existing row with the same type and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Valdelio.Dbsch;
using Valdelio.Results;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers;

[ApiController]
[Route("")]
public class LanguagesController(LanguagesContext context) : ControllerBase
{
    /// <summary>
    /// Static so every controller instance, one per request, shares the same lock.
    /// </summary>
    private static readonly object _lock = new();
    private readonly LanguagesContext _context = context;

    [HttpGet("languages_all")]
    public async Task<ActionResult<IEnumerable<Languages>>> GetLanguages()
    {
        var result = await _context.Languages.OrderBy(r => r.Language).AsNoTracking().ToListAsync();
        foreach (var item in result)
        {
            // The entities are untracked, so blanking the password changes only the response and
            // is never saved.
            item.Password = "";
        }
        return result;
    }

    [HttpGet("[controller]")]
    public async Task<ActionResult<Dictionary<string, string>>> GetTranslations([FromQuery] long type, [FromQuery] string lang)
    {
        var language = await _context.Languages.FirstOrDefaultAsync(r => r.Code == lang);
        if (language == null)
        {
            // The response uses ErrorRes, while the POST endpoint uses BadRes.
            return BadRequest(new ErrorRes<string>("Language not found"));
        }
        var id = language.Id;
        var list = await _context.Dictionaries.Where(r => r.Type == type).Select(item => new KV<string, string>(item.Lang0, item.GetLang(id))).ToListAsync();

        var dict = new Dictionary<string, string>();
        foreach (var item in list)
        {
            // The first entry for a key wins, and entries with an empty translation are left out.
            if (!dict.Keys.Contains(item.Key) && !string.IsNullOrEmpty(item.Translation))
            {
                dict.Add(item.Key, item.Translation);
            }
        }

        // The map is rebuilt in key order so the returned keys come out sorted.
        dict = dict.OrderBy(r => r.Key).ToDictionary(r => r.Key, r => r.Value);

        return dict;
    }

    [HttpPost("[controller]")]
    public async Task<ActionResult> PostTranslation([FromQuery] int type)
    {
        var text = "";
        // leaveOpen is true so the request body stream stays usable after the reader is disposed.
        using (var reader = new StreamReader(Request.Body, System.Text.Encoding.UTF8, true, 1024, true))
        {
            text = (await reader.ReadToEndAsync()).Trim(' ');
        }

        var hasForm = false;
        try
        {
            // Request.Form throws InvalidOperationException when the content type is not a form,
            // which leaves hasForm false.
            if (Request.Form != null)
            {
                hasForm = true;
            }
        }
        catch (InvalidOperationException)
        {
        }

        if (text == "" && hasForm)
        {
            try
            {
                if (Request.Form.Count > 0)
                {
                    // A bare form body such as "Hello" arrives as a field name with no value, so
                    // the first key is taken as the text.
                    text = Request.Form.Keys.First().Trim(' ');
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        if (text == "")
        {
            return BadRequest(new BadRes<string>("Invalid parameter"));
        }

        var remoteIp = Request.HttpContext.Connection.RemoteIpAddress;
        if (remoteIp != null && remoteIp.IsIPv4MappedToIPv6)
        {
            remoteIp = remoteIp.MapToIPv4();
        }
        var isLocal = remoteIp != null && IPAddress.IsLoopback(remoteIp);
        // A missing or non-numeric claim leaves userId at 0, which fails the check below.
        _ = int.TryParse(this.User.FindFirst("id")?.Value, out var userId);
        if (isLocal || userId >= 1)
        {
            SaveTranslationText(type, text);
        }
        else
        {
            return BadRequest(new BadRes<string>("Invalid parameter"));
        }

        return Ok(new OkRes<string>("Text inserted successfully"));
    }

    private void SaveTranslationText(int type, string text)
    {
        if (String.IsNullOrEmpty(text)) return;

        var dict = new Dictionaries();
        dict.Type = type;
        dict.SetAll(text);

        // Serializes the lookup and insert within this process, so two concurrent posts of the
        // same text can't both find no row.
        lock (_lock)
        {
            var res = _context.Dictionaries.Where(r => r.Type == type && r.Lang0 == text).FirstOrDefault();
            if (res == null)
            {
                _context.Add(dict);
                _context.SaveChanges();
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Lang: new text {type}, [{text}]");
            }
        }
    }
}
