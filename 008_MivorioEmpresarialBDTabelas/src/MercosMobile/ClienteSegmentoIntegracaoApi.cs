/*
 * Maps one row of TBL_CLIENTE_SEGMENTOS_INTEGRACOES_API through linq2db attributes, linking a
 * company, branch and entity group to a nullable segment id on the API side, with a deletion flag
 * and the integration time.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    [Table("TBL_CLIENTE_SEGMENTOS_INTEGRACOES_API")]
    public class ClienteSegmentoIntegracaoApi
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of inserts, so the database supplies the key.
        /// </summary>
        [Column("CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column("CD_GRUPO_ENTIDADE")]
        public int CodigoGrupoEntidade { get; set; }

        [Column("CD_SEGMENTO_API")]
        public long? CodigoSegmentoApi { get; set; }

        [Column("X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column("DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }

    }
}
