/*
 * Maps the table that links an entity to a mobile API id for a company and branch. It records when
 * the link was integrated and, through nullable fields, when, why and by whom it was removed.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table("TBL_USUARIOS_ID_MOBILE_FILIAIS")]
    public class UsuarioIdMobile
    {
        #region Atributos

        /// <summary>
        /// SkipOnInsert keeps CD_ID out of INSERT statements, so the key is not sent when a row is
        /// inserted.
        /// </summary>
        [Column("CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column("CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Mapped as long, unlike the int codes, so ids beyond the int range fit.
        /// </summary>
        [Column("CD_ID_MOBILE_API")]
        public long CodigoMobileApi { get; set; }

        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column("DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }

        [Column("X_VINCULO_SISTEMA")]
        public bool VinculoSistema { get; set; }

        [Column("DT_REMOCAO_VINCULO")]
        public DateTime? DataRemocaoVinculo { get; set; }

        [Column("DS_MOTIVO_REMOCAO_VINCULO")]
        public string MotivoRemocaoVinculo { get; set; }

        [Column("CD_USUARIO_REMOCAO_VINCULO")]
        public int? CodigoUsuarioRemocaoVinculo { get; set; }

        #endregion
    }
}
