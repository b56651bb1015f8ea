/*
 * Maps TBL_LOTES_PADRAO_FILIAL_MATERIAL through LinqToDB, linking a material, company and branch
 * to a lot code with audit users and dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_LOTES_PADRAO_FILIAL_MATERIAL")]
    public class LotePadraoFilialMaterial
    {
        /// <summary>
        /// This key has no IsIdentity, so inserts send the value set here, unlike CD_CODIGO in
        /// LotePadraoFilialSubgrupo.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIO_AT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
