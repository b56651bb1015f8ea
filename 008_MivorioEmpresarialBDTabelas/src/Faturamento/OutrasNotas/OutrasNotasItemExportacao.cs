/*
 * Maps TBL_NOTAS_EMITIDAS_ITENS_EXPORTACAO. Each row holds export details for an item of an issued
 * note: drawback and NRE numbers, access key, exported quantity, and user codes and timestamps.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.OutrasNotas;

[Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_EXPORTACAO")]
public class OutrasNotasItemExportacao
{
    /// <summary>
    /// SkipOnInsert without IsIdentity: inserts leave CD_ID out so the database fills it, and the
    /// in-memory value is left as it was.
    /// </summary>
    [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
    public int CodigoId { get; set; }

    [Column(Name = "CD_NOTA")]
    public int CodigoNota { get; set; }

    /// <summary>
    /// Two item codes, note item and item, are stored; this mapping enforces no link between them.
    /// </summary>
    [Column(Name = "CD_ITEM_NF")]
    public int CodigoItemNf { get; set; }

    [Column(Name = "CD_ITEM")]
    public int CodigoItem { get; set; }

    [Column(Name = "DT_CADASTRO")]
    public DateTime DataCadastro { get; set; }

    [Column(Name = "DT_ATUALIZACAO")]
    public DateTime DataAtualizacao { get; set; }

    [Column(Name = "NR_DRAW")]
    public string NumeroDraw { get; set; }

    [Column(Name = "NR_NRE")]
    public string NumeroNre { get; set; }

    [Column(Name = "NR_CHNFE")]
    public string NumeroChNfe { get; set; }

    [Column(Name = "NR_QUANTIDADE_EXPORTACAO")]
    public decimal NumeroQuantidadeExportacao { get; set; }

    [Column(Name = "CD_USUARIO")]
    public int CodigoUsuario { get; set; }

    [Column(Name = "CD_USUARIOAT")]
    public int CodigoUsuarioAt { get; set; }
}
