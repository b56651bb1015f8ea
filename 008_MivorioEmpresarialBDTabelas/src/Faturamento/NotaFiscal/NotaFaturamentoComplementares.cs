/*
 * LinqToDB mapping for one row of TBL_NOTAS_FATURAMENTO_COMPLEMENTARES. Each row links a
 * complementary rate, base and value to a lancamento, item and operacao. It also records the
 * creating and updating user codes and timestamps. Unlike the other mappings here, it does not
 * derive from TabelaBase, so it inherits nothing from it.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;

[Table(Name = "TBL_NOTAS_FATURAMENTO_COMPLEMENTARES")]
public class NotaFaturamentoComplementares
{
    /// <summary>
    /// CD_ID is an identity column, so the database assigns it on insert and any value set here is
    /// not sent.
    /// </summary>
    [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
    public int CodigoId { get; set; }

    [Column(Name = "CD_LANCAMENTO")]
    public int CodigoLancamento { get; set; }

    [Column(Name = "CD_ITEM")]
    public int CodigoItem { get; set; }

    [Column(Name = "CD_OPERACAO")]
    public int CodigoOperacao { get; set; }

    [Column(Name = "CD_USUARIO")]
    public int CodigoUsuario { get; set; }

    [Column(Name = "CD_USUARIOAT")]
    public int CodigoUsuarioAt { get; set; }

    [Column(Name = "DT_CADASTRO")]
    public DateTime DataCadastro { get; set; }

    [Column(Name = "DT_ATUALIZACAO")]
    public DateTime DataAtualizacao { get; set; }

    [Column(Name = "AL_COMPLEMENTAR")]
    public decimal AliquotaComplementar { get; set; }

    [Column(Name = "VL_BASE_COMPLEMENTAR")]
    public decimal ValorBaseComplementar { get; set; }

    [Column(Name = "VL_COMPLEMENTAR")]
    public decimal ValorComplementar { get; set; }

    /// <summary>
    /// Nullable, so a complementary row may exist without a material.
    /// </summary>
    [Column(Name = "CD_MATERIAL")]
    public int? CodigoMaterial { get; set; }

    [Column(Name = "DS_DESCRICAO_COMPLEMENTAR")]
    public string DescricaoDescricaoComplementar { get; set; }
}
