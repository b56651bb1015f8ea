/*
 * Maps TBL_REGISTRO_ARMAMENTO: serial number, registry text and dates, client, note and item
 * codes, two byte-array images and the negotiation kind. Two associations both start from
 * CodigoMaterial. One links to the Armamento rows whose CodigoProduto equals it, and one links to
 * a Material row.
 */
using System;
using System.Collections.Generic;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Armamento;

[Table("TBL_REGISTRO_ARMAMENTO")]
public class RegistroArmamento : TabelaBase
{
    /// <summary>
    /// The key has no identity or skip setting, so the caller must set Codigo before inserting.
    /// </summary>
    [Column("CD_CODIGO", IsPrimaryKey = true)]
    public int Codigo { get; set; }

    [Column("CD_MATERIAL")]
    public int CodigoMaterial { get; set; }

    [Column("NR_SERIE")]
    public string? NumeroSerie { get; set; }

    [Column("DS_REGISTRO")]
    public string? DescricaoRegistro { get; set; }

    [Column("DT_VALIDADE_REGISTRO")]
    public DateTime? DataValidadeRegistro { get; set; }

    [Column("DT_BAIXA_ARMAMENTO")]
    public DateTime? DataBaixaArmamento { get; set; }

    [Column("CD_NOTA")]
    public int? CodigoNota { get; set; }

    [Column("CD_CLIENTE")]
    public int CodigoCliente { get; set; }

    [Column("IM_COPIA_REGISTRO")]
    public byte[]? ImgRegistro { get; set; }

    [Column("IM_COPIA_DOCUMENTO_IDENTIFICACAO")]
    public byte[]? ImgDocumentoIdentificacao { get; set; }

    [Column("CD_ITEM")]
    public int? CodigoItem { get; set; }

    /// <summary>
    /// Stored as the enum's numbers, which follow member order: CE 0, EX 1, PF 2, PJ 3.
    /// </summary>
    [Column("NR_TIPO_NEGOCIACAO")]
    public ETipoNegociacaoArmamento NumeroTipoNegociacao { get; set; }

    /// <summary>
    /// It is a list because many Armamento rows can share one CodigoProduto.
    /// </summary>
    [Association(ThisKey = nameof(CodigoMaterial), OtherKey = nameof(Mivorio.Empresarial.BD.Tabelas.Armamento.Armamento.CodigoProduto))]
    public List<Armamento>? Armamentos { get; set; }

    [Association(ThisKey = nameof(CodigoMaterial), OtherKey = nameof(Material.Codigo))]
    public Material? Materiais { get; set; }
}
