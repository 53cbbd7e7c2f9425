/*
 * Exposes two authorized endpoints under gui/v1: one reads every notification with its linked
 * contacts, ordered by key, and maps them to response models; the other hands request filters to
 * the report service to send a notification.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers;

[ApiController]
[CustomAuthorizeApi]
[Route("gui/v1")]
public class GuiNotificationsController : ApiForwarder
{
    private readonly DataContext _context;
    private readonly IMapper _mapper;
    private readonly AtgService _atgService;
    private readonly ReportService _reportService;
    /// <summary>
    /// The prefix passed to the base class matches the class route attribute.
    /// </summary>
    public GuiNotificationsController(DataContext context, IMapper mapper, AtgService atgService, ReportService reportService) : base("gui/v1") 
    {
        _context = context;
        _mapper = mapper;
        _atgService = atgService;
        _reportService = reportService;
    }

    [HttpGet("notifications")]
    public async Task<ActionResult<IEnumerable<NotificationModel>>> GetNotifications()
    {
        // The Include and ThenInclude calls load each notification's contact links and their
        // contacts so the mapper can fill them; no tracking because entities are only read.
        var notifications = await _context.Notifications.Include(n => n.Contacts).ThenInclude(nc => nc.Contact).OrderBy(r => r.Key).AsNoTracking().ToListAsync();
        var notificationsModel =  _mapper.Map<List<NotificationModel>>(notifications);
        return notificationsModel;
    }

    [HttpPost("send_notification")]
    public async Task<ActionResult> SendNotification(NotificationFilters filters)
    {
        await _reportService.SendNotification(filters,true);

        // Reached only after the awaited send finishes; an exception from it skips this message.
        return Ok(new { message = "Notification prepared" });
    }
}
