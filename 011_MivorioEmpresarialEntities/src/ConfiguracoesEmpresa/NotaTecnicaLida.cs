/*
 * Maps TBL_NOTAS_TECNICAS_LIDAS rows that link a user to a technical note id, with a read flag and
 * an optional read date.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.ConfiguracoesEmpresa
{
    [Table(Name = "TBL_NOTAS_TECNICAS_LIDAS")]
    public class NotaTecnicaLida
    {
        [Column(Name = "CD_LEITURA_NOTA_TECNICA", IsPrimaryKey = true)]
        public int CodigoLeituraNotaTecnica { get; set; }

        [Column(Name = "CD_ID_NOTA_TECNICA")]
        public int CodigoNotaTecnica { get; set; }

        [Column(Name = "X_LEU_NOTA_TECNICA")]
        public bool LeuNotaTecnica { get; set; }

        /// <summary>
        /// Nullable, so a row may have no read date; nothing here ties this value to
        /// LeuNotaTecnica.
        /// </summary>
        [Column(Name = "DT_LEITURA_NOTA_TECNICA")]
        public DateTime? DataLeitura { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
    }
}
