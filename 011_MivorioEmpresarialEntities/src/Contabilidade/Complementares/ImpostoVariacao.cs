/*
 * Maps one row of TBL_IMPOSTOS_RETIDOS through LINQ to SQL, keyed by CD_IMPOSTO. The row holds a
 * tax group code, a description, an assessment period number, a variation value and the audit user
 * and date fields shared with other IEntidadeBase types.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade.Complementares
{
    [Table(Name = "TBL_IMPOSTOS_RETIDOS")]
    public class ImpostoVariacao: IEntidadeBase
    {
        [Column(Name = "CD_IMPOSTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_GRUPO_IMPOSTO")]
        public int CodigoGrupoImposto { get; set; }

        [Column(Name = "DS_IMPOSTO")]
        public string Descricao { get; set; }

        [Column(Name = "NR_PERIODO_APURACAO")]
        public int NumeroPeriodoApuracao { get; set; }

        /// <summary>
        /// Typed as int, so only whole numbers are held.
        /// </summary>
        [Column(Name = "VL_VARIACAO_IMPOSTO")]
        public int ValorVariacaoImposto { get; set; }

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
