/*
 * Holds the service-order settings for one CodigoEmpresa and CodigoFilial pair from
 * TBL_CONFIGURACOES_ORDEM_SERVICO, exposed through IConfiguracaoEntrega and IConfiguracao.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.OrdemServico
{
    [Table(Name = "TBL_CONFIGURACOES_ORDEM_SERVICO")]
    public class ConfiguracaoOrdemServico : IConfiguracaoEntrega, IConfiguracao
    {
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Both flags are stored as plain bool columns, and nothing here derives one from the
        /// other.
        /// </summary>
        [Column(Name = "X_GERAR_PARCELAS_DT_ENTREGA")]
        public bool GerarParcelasDataEntrega { get; set; }

        [Column(Name = "X_CALCULAR_ESTOQUE_DATA_ENTREGA")]
        public bool CalcularEstoqueDataEntrega { get; set; }
    }
}
