/*
 * Produces SPED C870 register lines for one company and branch, filtered by printer and date.
 * CriarRegistrosC870 can be called many times. Each call replaces the cached list with the new
 * query result and adds its size to TotalRegistrosC870, so the total builds up across calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Exportacoes.Sped;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sped
{
    public class BlocoC
    {
        private SpedRepositorio _spedRepositorio;
        private int _codigoFilial = 0;
        private int _codigoEmpresa = 0;

        public int TotalRegistrosC870 { get; private set; } = 0;

        private List<RegistroC870> _registrosC870 = new List<RegistroC870>();

        public BlocoC(IRepositorioBase repositorioBase, int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(repositorioBase);
        }

        public BlocoC(int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
        }

        public string CriarRegistrosC870(int codigoImpressora, string dataPesquisa)
        {
            StringBuilder stReturn = new StringBuilder();

            // The company code comes before the branch code here. dataPesquisa is passed through
            // unchanged as a string.
            _registrosC870 = _spedRepositorio.ObterRegistroC870(_codigoEmpresa, _codigoFilial, codigoImpressora, dataPesquisa).ToList();

            // Each register becomes one line ending in a newline. An empty result returns an empty
            // string and adds nothing to the total.
            _registrosC870.ForEach(x => stReturn.AppendLine(x.Generate("", "|", true, true)));

            // Accumulates rather than resets. For example, calls that return 3 and then 2 records
            // leave the total at 5.
            TotalRegistrosC870 += _registrosC870.Count;

            return stReturn.ToString();
        }
    }
}
