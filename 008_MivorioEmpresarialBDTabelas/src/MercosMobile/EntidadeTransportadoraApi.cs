/*
 * Maps TBL_TRANSPORTADORA_INTEGRACOES_API with the same layout as the client integration table,
 * except that the API-side id column is CD_TRANSPORTADORA_API.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    [Table("TBL_TRANSPORTADORA_INTEGRACOES_API")]
    public class EntidadeTransportadoraApi
    {
        [Column(Name = "CD_ID",IsPrimaryKey = true,SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Nullable long, so a row can hold no API-side id, and ids beyond the int range still fit.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADORA_API")]
        public long? CodigoTransportadoraApi { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
