/*
 * Maps one storeroom row of TBL_MATERIAIS_ALMOXARIFADO for LINQ to SQL. Each row is keyed by
 * CD_ALMOXARIFADO and tied to a company and a branch through CD_EMPRESA and CD_FILIAL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_ALMOXARIFADO")]
    public class MaterialAlmoxarifado
    {
        [Column(Name = "CD_ALMOXARIFADO", IsPrimaryKey = true)]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_ALMOXARIFADO")]
        public string Descricao { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Both flags are non-nullable bool, so each storeroom row must hold a value in both
        /// columns; LINQ to SQL cannot load a NULL into a non-nullable bool.
        /// </summary>
        [Column(Name = "X_DEDUZIR_CONSULTA_ESTOQUE")]
        public bool DeduzirConsultaEstoque { get; set; }

        [Column(Name = "X_PERMITE_VENDER")]
        public bool PermiteVender { get; set; }
    }
}
