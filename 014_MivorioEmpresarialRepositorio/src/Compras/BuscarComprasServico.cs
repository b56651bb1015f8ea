/*
 * Reads the items, withheld items and installments of a purchase entry, each filtered by the entry
 * code, and looks up a stock nature by its own code. The delete method reuses the installment
 * query, so both always select the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;

namespace Mivorio.Empresarial.Repositorio.Compras
{
    public class BuscarComprasServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarComprasServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public List<NotaCompraItens> ObterNotaCompraItens(int codigoEntrada)
        {
            // LoadWith fetches each item's NaturezaMaterial together with the item, so callers can
            // read it without a further query.
            return (from itens in _contexto.NotaCompraItens.LoadWith(itens => itens.NaturezaMaterial)
                    where itens.CodigoEntrada == codigoEntrada
                    select itens).ToList();
        }

        public List<NotaCompraItensRetido> ObterNotaCompraItensRetidos(int codigoEntrada)
        {
            return (from retidos in _contexto.NotaCompraItensRetido
                    where retidos.CodigoEntrada == codigoEntrada
                    select retidos).ToList();
        }

        public void DeletarParcelasNotaEntrada(int codigoEntrada)
        {
            // The installments are read into a list before the first delete, and each row is then
            // deleted with its own call.
            BuscarParcelasNotaEntrada(codigoEntrada).ForEach(x => _contexto.Deletar(x));
        }

        public List<NotaCompraParcela> BuscarParcelasNotaEntrada(int codigoEntrada)
        {
            return (from parcelas in _contexto.NotaCompraParcela
                    where parcelas.Codigo == codigoEntrada
                    select parcelas).ToList();
        }

        public Cme BuscarNaturezaEstoque(int codigoNatureza)
        {
            // Returns null when no nature has this code.
            return (from natureza in _contexto.Cmes
                    where natureza.CodigoCme == codigoNatureza
                    select natureza).FirstOrDefault();
        }
    }
}
