/*
 * One item line of a requisition, linked by CodigoRequisicao, with material, lot, warehouse, unit
 * conversion, promotion window, quantities, discounts and values. Unlike Requisicao it offers no
 * query of its own.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Requisicoes
{
	public class RequisicaoItem
	{
        #region Propriedades
        public int CodigoAlmoxarifado { get; set; } 
        /// <summary>
        /// Id and Item are separate int codes; nothing here ties one to the other.
        /// </summary>
        public int Id { get; set; } 
        public int Item { get; set; } 
        public int CodigoLote { get; set; } 
        public int CodigoMaterial { get; set; } 
        public int CodigoNomePromocao { get; set; } 
        public int CodigoRequisicao { get; set; } 
        public int CodigoTabelaContabil { get; set; } 
        public int CodigoUnidadeConversao { get; set; } 
        public int CodigoUsuario { get; set; } 
        public int CodigoUsuarioat { get; set; } 
        public string DescricaoMaterial { get; set; } 
        public string Observacao { get; set; } 
        public string ObservacaoInterna { get; set; } 
        public string SiglaUnidade { get; set; } 
        public DateTime DataAtualizacao { get; set; } 
        public DateTime DataCadastro { get; set; } 
        public DateTime DataFimPromocao { get; set; } 
        public DateTime DataInicioPromocao { get; set; } 
        public decimal Quantidade { get; set; } 
        /// <summary>
        /// Quantity and unit value each come in an original and a converted form tied to
        /// CodigoUnidadeConversao; nothing here converts between them.
        /// </summary>
        public decimal QuantidadeConvertida { get; set; } 
        public decimal PorcentagemDesconto { get; set; } 
        public decimal ValorDesconto { get; set; } 
        public decimal ValorTotal { get; set; } 
        public decimal ValorUnitario { get; set; } 
        public decimal ValorUnitarioConvertido { get; set; } 
        public bool Promocao { get; set; } 
        /// <summary>
        /// A flag kept beside ValorDesconto and PorcentagemDesconto; this class stores both
        /// discount forms without deriving either.
        /// </summary>
        public bool ValorDescontoDigitado { get; set; } 
        public decimal QuantidadeDevolvida { get; set; } 
        #endregion
    }
}
