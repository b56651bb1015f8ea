// Stands in for old MigraDoc's document object model (not served): only the members the code calls,
// a document of sections holding paragraphs and tables.
using System.Collections.Generic;
using MigraDoc.DocumentObjectModel.Tables;

namespace MigraDoc.DocumentObjectModel
{
    public class Document
    {
        internal readonly List<Section> Sections = new List<Section>();

        public Section LastSection => Sections.Count > 0 ? Sections[Sections.Count - 1] : null;

        public Section AddSection()
        {
            var secao = new Section();
            Sections.Add(secao);
            return secao;
        }
    }

    public class Section
    {
        // Paragraphs and tables in the order they were added.
        internal readonly List<object> Elements = new List<object>();

        public Paragraph AddParagraph()
        {
            var paragrafo = new Paragraph();
            Elements.Add(paragrafo);
            return paragrafo;
        }

        public void Add(Table table) => Elements.Add(table);
    }

    public class Paragraph
    {
        public string Text { get; internal set; } = string.Empty;
    }

    public enum ParagraphAlignment { Left }

    public class Font
    {
        public bool Bold { get; set; }
    }

    public class ParagraphFormat
    {
        public ParagraphAlignment Alignment { get; set; }
        public Font Font { get; } = new Font();
    }

    public class Borders
    {
        public Unit Width { get; set; }
    }

    /// <summary>A length in points.</summary>
    public struct Unit
    {
        public double Point { get; }

        private Unit(double point) => Point = point;

        public static Unit FromCentimeter(double centimetros) => new Unit(centimetros * 72 / 2.54);

        public static implicit operator Unit(double pontos) => new Unit(pontos);
    }
}

namespace MigraDoc.DocumentObjectModel.Tables
{
    public class Table
    {
        internal readonly List<Column> Columns = new List<Column>();
        internal readonly List<Row> Rows = new List<Row>();

        public Borders Borders { get; set; } = new Borders();

        public Column AddColumn(Unit width)
        {
            var coluna = new Column { Width = width };
            Columns.Add(coluna);
            return coluna;
        }

        /// <summary>Each row gets one cell per column added so far.</summary>
        public Row AddRow()
        {
            var linha = new Row(Columns.Count);
            Rows.Add(linha);
            return linha;
        }
    }

    public class Column
    {
        public Unit Width { get; set; }
        public ParagraphFormat Format { get; } = new ParagraphFormat();
    }

    public class Row
    {
        public Cells Cells { get; }

        internal Row(int colunas) => Cells = new Cells(colunas);
    }

    public class Cells
    {
        internal readonly Cell[] Itens;

        internal Cells(int colunas)
        {
            Itens = new Cell[colunas];
            for (var i = 0; i < colunas; i++)
                Itens[i] = new Cell();
        }

        public Cell this[int index] => Itens[index];
    }

    public class Cell
    {
        internal readonly List<Paragraph> Paragraphs = new List<Paragraph>();

        public ParagraphFormat Format { get; } = new ParagraphFormat();

        public Paragraph AddParagraph(string text)
        {
            var paragrafo = new Paragraph { Text = text ?? string.Empty };
            Paragraphs.Add(paragrafo);
            return paragrafo;
        }
    }
}
