/*
 * Maps TMP_ORCAMENTOS_ITENS_CONTROLE_ENTREGA rows: per quote item, a generate flag plus quantity
 * and difference quantity. No column is marked as key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;

[Table(Name = "TMP_ORCAMENTOS_ITENS_CONTROLE_ENTREGA")]
public class DadosOrcamentoItensControleEntrega
{
    [Column(Name = "CD_ID_ITEM")]
    public int CodigoIdentificacaoItem { get; set; }

    [Column(Name = "CD_ORCAMENTO")]
    public int CodigoOrcamento { get; set; }

    [Column(Name = "X_GERAR")]
    public bool Gerar { get; set; }

    [Column(Name = "NR_QUANTIDADE_DIFERENCA")]
    public decimal QuantidadeDiferenca { get; set; }

    [Column(Name = "NR_QUANTIDADE")]
    public decimal Quantidade { get; set; }
}
