/*
 * Maps TBL_CATEGORIA_MATERIAL_INTEGRACOES_API rows for LinqToDB. Each row links a local category,
 * per company and branch, to its code on an external API, with a deleted flag and an integration
 * date.
 */
using LinqToDB;
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_CATEGORIA_MATERIAL_INTEGRACOES_API")]
    public class CategoriaMaterialIntegracoesApi
    {
        /// <summary>
        /// 64-bit key left out of INSERT statements, so the database assigns it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public Int64 CoigoId { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_CATEGORIA")]
        public int CodigoCategoria { get; set; }

        [Column(Name = "CD_CATEGORIA_API")]
        public int? CodigoCategoriaApi { get; set; }

        /// <summary>
        /// Stored as Int64 here, while CD_CATEGORIA and CD_CATEGORIA_API are int.
        /// </summary>
        [Column(Name = "CD_CATEGORIA_PAI")]
        public Int64? CodigoCategoriaPai { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }

}
