/*
 * Maps agricultural and livestock guide data attached to an order in
 * TBL_PEDIDOS_INFORMACOES_AGROPECUARIAS: guide type, state, series and number, plus audit dates
 * and user. CD_ID is the key and CD_PEDIDO links to the order.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_INFORMACOES_AGROPECUARIAS")]
    public class PedidoInformacaoAgricola
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "NR_TIPO_GUIA")]
        public int NumeroTipoGuia { get; set; }

        [Column(Name = "DS_UF")]
        public string DescricaoUf { get; set; }

        [Column(Name = "DS_SERIE_GUIA")]
        public string DescricaoSerieGuia { get; set; }

        /// <summary>
        /// NR_ prefix but mapped as string, so leading zeros or letters are kept.
        /// </summary>
        [Column(Name = "NR_GUIA")]
        public string NumeroGuia { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
    }
}
