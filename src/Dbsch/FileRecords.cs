/*
 * Entity linking a file record id to a database record type and id, with an Updated flag.
 */
namespace Valdelio.Dbsch {
public partial class FileRecords
{
    public long Id { get; set; }
    public long FileType { get; set; }
    public long DbRecordType { get; set; }
    public long DbRecordId { get; set; }
    public long FileRecordId { get; set; }
    public bool Updated { get; set; }
}
}
