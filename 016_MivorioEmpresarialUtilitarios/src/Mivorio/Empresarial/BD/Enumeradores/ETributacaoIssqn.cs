/*
 * Codes 1 to 10 for the ISSQN taxation choice on an NFSe; each Description starts with the
 * member's own number, so display text and value stay paired.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.BD.Enumeradores
{
    /// <summary>
    /// Enum utilizado na NFSe para informar a solicitação de tributação
    /// </summary>
    public enum ETributacaoIssqn
    {
        /// <summary>
        /// No member has value 0, so default(ETributacaoIssqn) matches none of these options.
        /// </summary>
        [Description("1 - Tributação no Município")]
        TributacaoNoMunicipio = 1,

        [Description("2 - Tributação Fora do Município")]
        TributacaoForaDoMunicipi = 2,

        [Description("3 - Isenção")]
        Isencao = 3,

        [Description("4 - Imune")]
        Imune = 4,

        [Description("5 - Exigibilidade Suspensa por Decisão Judicial")]
        ExigibilidadeSuspensaPorDecisaoJudicial = 5,

        [Description("6 - Exigibilidade Suspensa por Procedimento")]
        ExigibilidadeSuspensaPorProcedimento = 6,

        [Description("7 - Tributável S.N")]
        TributavelSN = 7,

        [Description("8 - Micro Empreendedor Individual(MEI)")]
        MicroEmpreendedorIndividual = 8,

        [Description("9 - ISS Retido Pelo Tomador")]
        ISSRetidoPeloTomador = 9,

        [Description("10 - ISS Fixo")]
        ISSFixo = 10,
    }
}
