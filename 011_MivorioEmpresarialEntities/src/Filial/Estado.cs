using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    /// <summary>
    /// Maps rows of TBL_ENDERECO_ESTADOS through LINQ to SQL. Each row holds a state code, its
    /// country code, its UF and name, the inner and outer ICMS rates, an FCP percentage, a PAF-ECF
    /// flag and profile, a registration mask text and audit columns.
    /// </summary>
    [Table(Name ="TBL_ENDERECO_ESTADOS")]
    public class Estado : IEntidadeBase
    {
        /// <summary>
        /// Not IsDbGenerated, so inserts must carry an explicit CD_ESTADO.
        /// </summary>
        [Column(Name ="CD_ESTADO", IsPrimaryKey=true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Held as decimal, as are AliquotaIcmsFora and PercentualFcp. This class applies no range
        /// check.
        /// </summary>
        [Column(Name = "AL_ICMS_DENTRO")]
        public decimal AliquotaIcmsDentro { get; set; }

        [Column(Name = "DS_UF")]
        public string DescricaoUf { get; set; }

        [Column(Name = "CD_PAIS")]
        public int CodigoPais { get; set; }

        [Column(Name = "DS_ESTADO")]
        public string DescricaoEstado { get; set; }

        /// <summary>
        /// The property name follows the column name DS_MARCARA_INSCRICAO as it stands.
        /// </summary>
        [Column(Name = "DS_MARCARA_INSCRICAO")]
        public string DescricaoMarcaraInscricao { get; set; }

        [Column(Name = "AL_ICMS_FORA")]
        public decimal AliquotaIcmsFora { get; set; }

        /// <summary>
        /// Read into an int even though the column carries an X_ prefix, like the bool-mapped
        /// columns in Filial.
        /// </summary>
        [Column(Name = "X_PAF_ECF")]
        public int NumeroPafEcf { get; set; }

        [Column(Name = "PR_FCP")]
        public decimal PercentualFcp { get; set; }

        [Column(Name = "DS_PERFIL_PAFECF")]
        public string DescricaoPerfilPafEcf { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
