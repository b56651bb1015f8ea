/*
 * Maps TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS for LinqToDB. Each row moves a quantity of
 * one material from an exit almoxarifado to an entry almoxarifado within a transfer, with optional
 * access type, exit purpose, technician and protocol fields.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia
{
    [Table(Name = "TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS")]
    public class TransferenciaMaterialAlmoxarifadoItens : TabelaBase
    {
        /// <summary>
        /// CD_ID is the key without SkipOnInsert, so the caller supplies Codigo on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_TRANSFERENCIA")]
        public int CodigoTransferencia { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        /// <summary>
        /// The quantity is a decimal, so fractional amounts such as 2.5 are stored as given.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_SAIDA")]
        public int CodigoAlmoxarifadoSaida { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_ENTRADA")]
        public int CodigoAlmoxarifadoEntrada { get; set; }
        
        /// <summary>
        /// These three codes are int? and are stored as NULL when unset.
        /// </summary>
        [Column(Name = "CD_TIPO_ACESSO")]
        public int? CodigoTipoAcesso { get; set; }

        [Column(Name = "CD_FINALIDADE_SAIDA")]
        public int? CodigoFinalidadeSaida { get; set; }

        [Column(Name = "CD_TECNICO")]
        public int? CodigoTecnico { get; set; }

        [Column(Name = "NR_PROTOCOLO_ISP")]
        public string NumeroProtocoloISP { get; set; }

        /// <summary>
        /// Neither description has a Column attribute. Under the Table attribute's default
        /// column-attribute requirement, this mapping never reads or writes them, and they stay
        /// null unless set in code.
        /// </summary>
        public string DescricaoAlmoxarifadoEntrada { get; set; }

        public string DescricaoAlmoxarifadoSaida { get; set; }
    }
}
