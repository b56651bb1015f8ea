using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    /// <summary>
    /// Maps one discount line of a weighing ticket. Several rows can point to the same ticket
    /// through CodigoTicket.
    /// </summary>
    [Table(Name = "[TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS]")]
    public class TicketPesagemDesconto
    {
        #region atributos de entidades

        /// <summary>
        /// Atributo que carrega o codigo de desconto do ticket 
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Atributo que carrega o codigo a que o desconto pertence 
        /// </summary>
        [Column(Name = "CD_TICKET_PESAGEM")]
        public int CodigoTicket { get; set; }

        /// <summary>
        /// Atributo que carrega o codigo do desconto
        /// </summary>
        [Column(Name = "CD_DESCONTO")]
        public int CodigoDesconto { get; set; }

        /// <summary>
        /// Atributo que descrição do desconto
        /// </summary>
        [Column(Name = "DS_DESCONTO")]
        public string DescricaoDesconto { get; set; }

        /// <summary>
        /// Atributo que carrega o percentual do desconto
        /// </summary>
        [Column(Name = "VL_PERCENTUAL_DESCONTO")]
        public decimal? ValorPercentualDesconto { get; set; }

        /// <summary>
        /// Atributo que carrega o grau do desconto
        /// </summary>
        [Column(Name = "NR_GRAU")]
        public decimal? NumeroGrau { get; set; }

        /// <summary>
        /// Atributo que carrega o valor do desconto
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Atributo que carrega a origem do desconto false para desconto manual
        /// </summary>
        [Column(Name = "X_ORIGEM_ARQUIVO")]
        public bool OrigemArquivo { get; set; }

        /// <summary>
        /// Atributo que carrega a regra base
        /// </summary>
        [Column(Name = "DS_REGRA_BASE")]
        public string DescricaoRegraBase { get; set; }

        /// <summary>
        /// Atributo que carrega o numero de grau a ser considerado
        /// </summary>
        [Column(Name = "NR_GRAU_CONSIDERADO")]
        public decimal NumeroGrauConsiderado { get; set; }

        /// <summary>
        /// Atributo que carrega o numero de tolerancia do desconto
        /// </summary>
        [Column(Name = "NR_TOLERANCIA")]
        public decimal NumeroTolerancia { get; set; }

        #endregion atributos de entidades
    }
}
