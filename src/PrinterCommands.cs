/// <summary>
/// Builds printer control strings from fixed control characters. Cut returns an initialize sequence
/// followed by a cut command, full or partial according to FullCut, whose last character is
/// FeedLinesBeforeCut used as a raw character code. Feed returns FeedLinesWithoutCut line-feed
/// characters, four by default. Nothing is sent from this class.
/// </summary>
public class PrinterCommands
{
    public int FeedLinesBeforeCut { get; set; } = 3; //default value
    public int FeedLinesWithoutCut { get; set; } = 4;//default value
    public bool FullCut { get; set; }

    private string ESC = Convert.ToString((char)0x1b);

    private string INIT = Convert.ToString((char)0x40);
    private string GS = Convert.ToString((char)0x1d);
    private string CUT = Convert.ToString((char)0x56);
    private string FULL_CUT = Convert.ToString((char)0x41);
    private string PARTIAL_CUT = Convert.ToString((char)0x42);
    private string FEED = Convert.ToString((char)0x0a);


    public PrinterCommands()
    {

    }

    private string Init()
    {
        return ESC + INIT;
    }

    public string Cut()
    {
        return Init() + GS + CUT + (FullCut ? FULL_CUT : PARTIAL_CUT) + ((char)FeedLinesBeforeCut);
    }

    public string Feed()
    {
        var feed = new System.Text.StringBuilder("");
        for (int i = 0; i < FeedLinesWithoutCut; i++)
        {
            feed.Append(FEED);
        }

        return feed.ToString();
    }

}
