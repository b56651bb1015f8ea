/*
 * Maps TBL_CLIENTE_INTEGRACOES_API, which pairs a local entity code with its API-side id per
 * company and branch, together with an exclusion flag and the integration time.
 */
using LinqToDB.Mapping;
using System;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    [Table("TBL_CLIENTE_INTEGRACOES_API")]
    public class EntidadeIntegracaoApi
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of INSERT statements, so the database supplies it, and
        /// Codigo only holds the real value after it is read back.
        /// </summary>
        [Column(Name = "CD_ID",IsPrimaryKey = true,SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_ENTIDADE_API")]
        public long? CodigoEntidadeApi { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
