/*
 * Maps a consumption row of TBL_ORDEM_PRODUCAO_CONSUMO for LINQ to SQL. Each row is a recorded
 * quantity of a material against a storeroom and a lot, with creation and update audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CONSUMO")]
    public class MaterialConsumo : IEntidadeBase 
    {
        /// <summary>
        /// The key column is CD_ENTRADA even though the property is named CodigoLancamento, so
        /// filters on CodigoLancamento translate to CD_ENTRADA in SQL.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey=true)]   
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "NR_QUANTIDADE_APONTADA")]
        public decimal NumeroQuantidadeApontada { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }        

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// CD_LOTE is a non-nullable int, so every row must carry a lot code for it to load.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }
    }
}
