/*
 * API kinds come in pairs. TecnoSpeed and ApiNacional use the standard NFSe enums, Mivorio and
 * ApiMivorioDocFiscais use the Mivorio variants, and any other kind gets a fallback that differs
 * per method.
 */
using Mivorio.Empresarial.Utilitarios.Extensions;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Option lists and checks that depend on which NFSe API is in use, because the Mivorio APIs
    /// use their own enums.
    /// </summary>
    public static class ETipoApiNfseExtensions
    {
        /// <summary>
        /// Any API kind outside the four named gets a list built only from
        /// ENFSeSimplesNacional.Nenhum.
        /// </summary>
        public static List<CodigoDescricaoGenerico> ObterItensSimplesNacional(this ETipoApiNfse tipoApiNfse)
            => tipoApiNfse switch
            {
                ETipoApiNfse.TecnoSpeed or ETipoApiNfse.ApiNacional => UtilitarioEnumerador.ObterTodos<ENFSeSimplesNacional>(),
                ETipoApiNfse.Mivorio or ETipoApiNfse.ApiMivorioDocFiscais => UtilitarioEnumerador.ObterTodos<ENFSeSimplesNacionalMivorio>(),
                _ => UtilitarioObjeto.ConverterParaLista(ENFSeSimplesNacional.Nenhum).ConvertAll(x => UtilitarioEnumerador.ConverterEnum(x)),
            };

        /// <summary>
        /// Unlike the Simples list, the fallback here is the full standard regime list, not a
        /// single item.
        /// </summary>
        public static List<CodigoDescricaoGenerico> ObterItensRegimeEspecial(this ETipoApiNfse tipoApiNfse)
            => tipoApiNfse switch
            {
                ETipoApiNfse.Mivorio or ETipoApiNfse.ApiMivorioDocFiscais => UtilitarioEnumerador.ObterTodos<ENFSeRegimeEspecialMivorio>(),
                _ => UtilitarioEnumerador.ObterTodos<ENFSeRegimeEspecial>()
            };

        /// <summary>
        /// True only when the code maps to a member other than the "none" and "not opting" entries
        /// of the enum that matches the API kind; unknown API kinds always return false.
        /// </summary>
        public static bool IsSimplesNacional(this ETipoApiNfse tipoApiNfse, int codigoSimplesNacional)
        {
            switch (tipoApiNfse)
            {
                case ETipoApiNfse.TecnoSpeed:
                case ETipoApiNfse.ApiNacional:
                    {
                        // A code that is not a member of the enum falls back to Nenhum, so it
                        // returns false instead of throwing; the non-null default makes Value safe
                        // here.
                        var simplesValor = codigoSimplesNacional.ToEnumNew<ENFSeSimplesNacional>(ENFSeSimplesNacional.Nenhum)!.Value;

                        return !new[]
                        {
                            ENFSeSimplesNacional.Nenhum,
                            ENFSeSimplesNacional.NaoOptante,
                        }.Contains(simplesValor);
                    }
                case ETipoApiNfse.Mivorio:
                case ETipoApiNfse.ApiMivorioDocFiscais:
                    {
                        var simplesValor = codigoSimplesNacional.ToEnumNew<ENFSeSimplesNacionalMivorio>(ENFSeSimplesNacionalMivorio.Nenhum)!.Value;

                        return !new[]
                        {
                            ENFSeSimplesNacionalMivorio.Nenhum,
                            ENFSeSimplesNacionalMivorio.Nao,
                        }.Contains(simplesValor);
                    }
                default:
                    return false;
            }
        }
    }
}
