/*
 * Queries ReceituarioTransmitido rows in two ways: a single row by entry and transmission code, or
 * those of one company and branch for a list of entry codes.
 */
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class ReceituarioTransmitidoRepositorio : AbstractRepositorio<ReceituarioTransmitido>, IReceituarioTransmitidoRepositorio
    {
        public ReceituarioTransmitidoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Both codes must match; the default value comes back when no row has that pair.
        /// </summary>
        public ReceituarioTransmitido ObterReceituario(int codigoLancamento, long codigoTransmissao)
        {
            return Tabela.FirstOrDefault(x => x.CodigoLancamento == codigoLancamento && x.CodigoTransmissao == codigoTransmissao);
        }

        public List<ReceituarioTransmitido> ObterReceituariosTransmitidos(int codigoEmpresa, int codigoFilial, List<int> listaCodigoLancamento)
        {
            // Rows whose StatusTransmissao is Erro are excluded, with both sides cast to int for
            // the comparison. An empty code list returns no rows.
            return Tabela.Where(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial && ((int)x.StatusTransmissao) != (int)StatusTransmissao.Erro && listaCodigoLancamento.Contains(x.CodigoLancamento)).ToList();
        }

    }
}
