/*
 * Maps a row of TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO for LINQ to SQL. The identity is cdId alone,
 * so cdEntrada, cdMaterial and cdItem are ordinary columns that may repeat across rows.
 * Quantities, dimensions and costs are stored decimals, and none of them is computed here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO")]
    public class OrdemProducaoProdutoProduzido
    {
        /// <summary>
        /// This is not a key member. Two rows may share cdEntrada and cdItem, and updates locate a
        /// row by cdId.
        /// </summary>
        [Column(Name = "CD_ENTRADA")]
        public int cdEntrada { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }
        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }
        [Column(Name = "CD_LOTE")]
        public int? cdLote { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string dsMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }
        [Column(Name = "NR_QUANTIDADE_PRODUZIDA")]
        public decimal nrQuantidadeProduzida { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "VL_TOTAL_CUSTO_CONSUMO")]
        public decimal vlTotalCustoConsumo { get; set; }
        /// <summary>
        /// This is the sole key, and it is not marked IsDbGenerated, so the caller supplies it. A
        /// new object left at 0 is inserted with key 0.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }
        [Column(Name = "VL_UNITARIO_CUSTO_CONSUMO")]
        public decimal vlUnitarioCustoConsumo { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "NR_QUANTIDADE_SOLICITADA")]
        public decimal nrQuantidadeSolicitada { get; set; }
        [Column(Name = "NR_ALTURA_ITEM")]
        public decimal nrAlturaItem { get; set; }
        [Column(Name = "NR_LARGURA_ITEM")]
        public decimal nrLarguraItem { get; set; }
        /// <summary>
        /// Unlike cdMaterial and cdItem, this code is nullable, so a row may carry no value here.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? cdAlmoxarifado { get; set; }


    }
}
