using System.Drawing.Printing;

namespace RechnungsChecker;

/// <summary>
/// Space of a text block: Links indents its lines, Oben is left free above it.
/// </summary>
public class Margin
{
    public int Links { get; }
    public int Oben { get; }

    public Margin(int links, int oben)
    {
        Links = links;
        Oben = oben;
    }
}

/// <summary>
/// Lines of a report, each in the block's font unless a line names its own.
/// </summary>
public class TextBlock
{
    public Font Font { get; }
    public Margin Margin { get; }
    public List<(string Text, Font Font)> Lines { get; } = new();

    public TextBlock(Font font, Margin margin)
    {
        Font = font;
        Margin = margin;
    }

    public void AddLine(string text, Font font = null) => Lines.Add((text, font ?? Font));
}

/// <summary>
/// Draws text blocks line by line over as many pages as they need; DrawPage is called once a page.
/// </summary>
public class Printer
{
    private readonly List<TextBlock> _blocks;
    private int _block;
    private int _line;

    public Printer(List<TextBlock> blocks)
    {
        _blocks = blocks;
    }

    public void DrawPage(PrintPageEventArgs e)
    {
        var bereich = e.MarginBounds;
        float y = bereich.Top;
        var seiteBegonnen = false;
        for (; _block < _blocks.Count; _block++, _line = 0)
        {
            var block = _blocks[_block];
            if (_line == 0 && seiteBegonnen)
                y += block.Margin.Oben;
            for (; _line < block.Lines.Count; _line++)
            {
                var (text, font) = block.Lines[_line];
                // Mono's print surface draws text about a third wider than it measures it, so lines are
                // broken at three quarters of the width.
                text = Umbrechen(e.Graphics, text, font, (bereich.Width - block.Margin.Links) * 0.75f);
                var hoehe = e.Graphics.MeasureString(text, font).Height;
                if (seiteBegonnen && y + hoehe > bereich.Bottom)
                {
                    e.HasMorePages = true;
                    return;
                }
                // Drawn at a point: Mono's print surface draws nothing for text laid out in a rectangle.
                e.Graphics.DrawString(text, font, Brushes.Black, bereich.Left + block.Margin.Links, y);
                y += hoehe;
                seiteBegonnen = true;
            }
        }
        e.HasMorePages = false;
        _block = 0;
        _line = 0;
    }

    /// <summary>
    /// Breaks a line between words where it would be wider than the page.
    /// </summary>
    private static string Umbrechen(Graphics g, string text, Font font, float breite)
    {
        var zeilen = new List<string>();
        var zeile = string.Empty;
        foreach (var wort in text.Split(' '))
        {
            var länger = zeile.Length == 0 ? wort : zeile + " " + wort;
            if (zeile.Length > 0 && g.MeasureString(länger, font).Width > breite)
            {
                zeilen.Add(zeile);
                länger = wort;
            }
            zeile = länger;
        }
        zeilen.Add(zeile);
        return string.Join("\n", zeilen);
    }
}
