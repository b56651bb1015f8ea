namespace Mivorio.Empresarial.Entities.PDV
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Classe de <see cref="SatAtivacao"/>.
    /// </summary>
    [Table(Name = "TBL_SAT_ATIVACAO")]
    public class SatAtivacao
    {
        /// <summary>
        /// Pega ou define CodigoId.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Pega ou define CodigoEmpresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Pega ou define CodigoFilial.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Pega ou define CodigoEquipamento.
        /// </summary>
        [Column(Name = "CD_EQUIPAMENTO")]
        public int CodigoEquipamento { get; set; }

        /// <summary>
        /// Pega ou define NumeroSubcomando.
        /// </summary>
        [Column(Name = "NR_SUBCOMANDO")]
        public int NumeroSubcomando { get; set; }

        /// <summary>
        /// Maps TBL_SAT_ATIVACAO. This defaults to an empty string rather than null, so a new
        /// instance saves as empty text when no code is set.
        /// </summary>
        [Column(Name = "CD_ATIVACAO")]
        public string CodigoAtivacao { get; set; } = string.Empty;

        /// <summary>
        /// Pega ou define CodigoUfIbge.
        /// </summary>
        [Column(Name = "CD_UF_IBGE")]
        public int CodigoUfIbge { get; set; }

        /// <summary>
        /// Defaults to an empty string like CodigoAtivacao. DescricaoCsr has no default and stays
        /// null until it is set.
        /// </summary>
        [Column(Name = "DS_LAYOUT")]
        public string DescricaoLayout { get; set; } = string.Empty;

        /// <summary>
        /// Pega ou define CodigoUsuario.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Pega ou define DataCadastro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Pega ou define CodigoUsuarioAt.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int? CodigoUsuarioAt { get; set; }

        /// <summary>
        /// Pega ou define DataAtualizacao.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? DataAtualizacao { get; set; }

        /// <summary>
        /// Pega ou define BoolAtivado.
        /// </summary>
        [Column(Name = "X_ATIVADO")]
        public bool BoolAtivado { get; set; }

        /// <summary>
        /// Pega ou define DescricaoCsr.
        /// </summary>
        [Column(Name = "DS_CSR")]
        public string DescricaoCsr { get; set; }

        /// <summary>
        /// Pega ou define BoolAtivoMfe.
        /// </summary>
        [Column(Name = "X_ATIVO_MFE")]
        public bool BoolAtivoMfe { get; set; }
    }
}
