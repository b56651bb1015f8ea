/*
 * Fills the FUST and FUNTTEL rates, bases and values on a given record using the CME settings for
 * a nature code. Each tax is computed only when its CME value rule is blank. In that case the base
 * defaults to the PIS/COFINS base when the base rule is also blank, and the value is rate/100
 * times the base. The record passed in is changed and returned.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class FustFunttelServico
    {
        #region Campos

        private readonly ContabilidadeRepositorio _contabilidadeRepositorio;

        #endregion

        #region Construtor 

        public FustFunttelServico(IRepositorioBase repositorioBase)
        {
            _contabilidadeRepositorio = new ContabilidadeRepositorio(repositorioBase);
        }

        #endregion

        #region Métodos

        public DadosFustFunttel Calcular(int codigoNatureza, decimal valorBasePisCofins, DadosFustFunttel dados)
        {
            var cme = _contabilidadeRepositorio.ObterCme(codigoNatureza);

            dados.AliquotaFust = cme.NumeroPercentualFust;
            dados.AliquotaFunttel = cme.NumeroPercentualFuntel;

            // When a value rule exists, ValorFust keeps whatever the caller set; only the rate is
            // overwritten.
            if (string.IsNullOrWhiteSpace(cme.DescricaoRegraValorFUST))
            {
                // When a base rule exists, the ValorBaseFust already on dados is used. For
                // example, a rate of 1 on a base of 1000 gives 10.
                if(string.IsNullOrWhiteSpace(cme.DescricaoRegraBaseFUST))
                {
                    dados.ValorBaseFust = valorBasePisCofins;
                }
                dados.ValorFust = dados.AliquotaFust / 100 * dados.ValorBaseFust;
            }

            if (string.IsNullOrWhiteSpace(cme.DescricaoRegraValorFunttel))
            {
                if (string.IsNullOrWhiteSpace(cme.DescricaoRegraBaseFunttel))
                {
                    dados.ValorBaseFunttel = valorBasePisCofins;
                }

                // Same calculation as FUST, using the FUNTTEL rate, base and rules.
                dados.ValorFunttel = dados.AliquotaFunttel / 100 * dados.ValorBaseFunttel;
            }

            return dados;
        }

        #endregion
    }
}
