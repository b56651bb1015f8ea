/*
 * Renders SPED C870 register lines for one company and branch. Each call to GerarRegistrosC870
 * queries the records for a printer and a date, writes one pipe-separated line per record, and
 * adds the count to TotalRegistrosC870.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Exportacoes.Sped;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sped
{
    public class BlocoCServico
    {
        private readonly SpedRepositorio _spedRepositorio;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;

        public int TotalRegistrosC870 { get; private set; }

        public BlocoCServico(IRepositorioBase repositorioBase, int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(repositorioBase);
        }


        public string GerarRegistrosC870(int codigoImpressora, string dataPesquisa)
        {
            var strContent = new StringBuilder();
            // ToList runs the query once, so ForEach and Count below work on the same records
            // without a second query.
            var registrosC870 = _spedRepositorio.ObterRegistroC870(_codigoEmpresa, _codigoFilial, codigoImpressora, dataPesquisa).ToList();
            registrosC870.ForEach(x => strContent.AppendLine(x.Gerar("", "|", true, true, false)));
            // The total accumulates across calls instead of being reset. For example, two calls
            // that return 3 and 2 records leave TotalRegistrosC870 at 5.
            TotalRegistrosC870 += registrosC870.Count;
            return strContent.ToString();
        }
    }
}
