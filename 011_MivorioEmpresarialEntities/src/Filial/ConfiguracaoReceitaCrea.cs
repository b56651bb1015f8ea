using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    /// <summary>
    /// This is the prescription numbering setup per branch. NumeroUltimaReceita holds the last
    /// number issued, and the next prescription is expected to continue from it.
    /// NumeroUltimaReceitaBloco and DataAnoMesBloco track the last number within a year-month
    /// block. A null DataAnoMesBloco means no block has been started yet. NumeroArt and NumeroSerie
    /// identify the responsibility record and the series. ArtTrt is a flag column stored as bool.
    /// When numbers are issued concurrently, read and update these counters together so two
    /// prescriptions cannot receive the same number.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_FILIAIS_RECEITAS_CREA")]
    public class ConfiguracaoReceitaCrea : IEntidadeBase
    {
        /// <summary>
        /// CD_RECEITA - Código da receita
        /// </summary>
        [Column(IsPrimaryKey = true, Name = "CD_RECEITA")]
        public int Codigo { get; set; }
        
        /// <summary>
        /// NR_ULTIMA_RECEITA_BLOCO - Número da última receita bloco
        /// </summary>
        [Column(Name = "NR_ULTIMA_RECEITA_BLOCO")]
        public int NumeroUltimaReceitaBloco { get; set; }

        /// <summary>
        /// NR_ART - Número da ART
        /// </summary>
        [Column(Name = "NR_ART")]
        public string NumeroArt { get; set; }

        /// <summary>
        /// DS_SERIE - Número de série
        /// </summary>
        [Column(Name = "DS_SERIE")]
        public string NumeroSerie { get; set; }

        /// <summary>
        /// NR_ULTIMA_RECEITA
        /// </summary>
        [Column(Name = "NR_ULTIMA_RECEITA")]
        public int NumeroUltimaReceita { get; set; }

        /// <summary>
        /// CD_USUARIO
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// CD_USUARIOAT
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// DT_CADASTRO
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// DT_ATUALIZACAO
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// DT_ANO_MES_BLOCO
        /// </summary>
        [Column(Name = "DT_ANO_MES_BLOCO")]
        public DateTime? DataAnoMesBloco { get; set; }

        /// <summary>
        /// X_ARTTRT
        /// </summary>
        [Column(Name = "X_ARTTRT")]
        public bool ArtTrt { get; set; }

    }
}
