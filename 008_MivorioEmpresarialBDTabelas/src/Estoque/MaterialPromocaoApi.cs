/*
 * Maps TBL_MATERIAIS_PROMOCAO_API for LinqToDB. Each row ties a promotion record to API
 * identifiers for one company and branch, with an exclusion flag and an integration date.
 */
using System;

using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_PROMOCAO_API")]
    public class MaterialPromocaoApi
    {
        /// <summary>
        /// The key is a long, and SkipOnInsert makes the database assign it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long CodigoId { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ID_MATERIAL_API")]
        public long CodigoMaterialApi { get; set; }

        [Column(Name = "CD_PROMOCAO_API")]
        public long CodigoPromocaoApi { get; set; }

        [Column(Name = "ID_MATERIAIS_PROMOCAO")]
        public long CodigoIdMateriaisPromocao { get; set; }

        /// <summary>
        /// X_EXCLUIDO is an ordinary column, and nothing here filters on it. Queries must test it
        /// themselves.
        /// </summary>
        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
