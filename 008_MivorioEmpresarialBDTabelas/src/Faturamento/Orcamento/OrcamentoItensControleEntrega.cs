/*
 * Maps TBL_ORCAMENTOS_ITENS_CONTROLE_ENTREGA. Each row is a delivery-control entry for a quote
 * item, with material, quantity, prices, delivered flag, delivery date and the users involved. It
 * shares CD_ID_ITEM, CD_ORCAMENTO and NR_QUANTIDADE with the TMP_ table mapped by
 * DadosOrcamentoItensControleEntrega. No key column is declared.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;

[Table(Name = "TBL_ORCAMENTOS_ITENS_CONTROLE_ENTREGA")]
public class OrcamentoItensControleEntrega
{
    [Column(Name = "CD_ORCAMENTO")]
    public int CodigoOrcamento { get; set; }

    [Column(Name = "CD_ITEM")]
    public int CodigoItem { get; set; }

    [Column(Name = "CD_ID_ITEM")]
    public int CodigoIdentificacaoItem { get; set; }

    [Column(Name = "CD_MATERIAL")]
    public int CodigoMaterial { get; set; }

    [Column(Name = "CD_USUARIO")]
    public int CodigoUsuario { get; set; }

    [Column(Name = "DS_MATERIAL")]
    public string DescricaoMaterial { get; set; }

    [Column(Name = "DS_UNIDADE")]
    public string DescricaoUnidade { get; set; }

    [Column(Name = "NR_QUANTIDADE")]
    public decimal Quantidade { get; set; }

    [Column(Name = "VL_UNITARIO")]
    public decimal ValorUnitario { get; set; }

    [Column(Name = "VL_TOTAL")]
    public decimal ValorTotal { get; set; }

    /// <summary>
    /// Delivered state is this flag alone; DataEntrega and UsuarioEntregou are not tied to it here.
    /// </summary>
    [Column(Name = "X_ENTREGUE")]
    public bool Entregue { get; set; }

    /// <summary>
    /// Non-nullable, so a new instance carries DateTime.MinValue until set, even when Entregue is
    /// false.
    /// </summary>
    [Column(Name = "DT_ENTREGA")]
    public DateTime DataEntrega { get; set; }

    /// <summary>
    /// Non-nullable int, so it is 0 until a delivering user is assigned.
    /// </summary>
    [Column(Name = "CD_USUARIO_ENTREGOU")]
    public int UsuarioEntregou { get; set; }
}
