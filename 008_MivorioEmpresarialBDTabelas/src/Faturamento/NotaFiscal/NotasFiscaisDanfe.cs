/*
 * Maps TBL_NOTAS_FATURAMENTO_DANFE, which stores a DANFE PDF as raw bytes per lancamento.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;

[Table(Name = "TBL_NOTAS_FATURAMENTO_DANFE")]
public class NotasFiscaisDanfe : TabelaBase
{
    [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
    public long Codigo { get; set; }

    /// <summary>
    /// SkipOnUpdate means this is written only on insert, so updates cannot reassign the PDF.
    /// </summary>
    [Column(Name = "CD_LANCAMENTO", SkipOnUpdate = true)]
    public int CodigoLancamento { get; set; }

    [Column(Name = "IM_DANFE")]
    public byte[] ArquivoPdfDanfe { get; set; }
}
