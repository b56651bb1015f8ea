/*
 * Extends the return-file service for layouts whose detail data comes in two segment types. The
 * base service reads the T records, and this class also parses the same file lines into a list of
 * U records that subclasses pair with them.
 */
using System.Collections.Generic;
using Mivorio.ArquivosBancarios;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public abstract class Retorno240ServicoBase<T, U> : RetornoServicoBase<T>
        where T : new() where U : new()
    {
        protected List<U> _registrosU;
        protected Retorno240ServicoBase(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil, int codigoEmpresa, int codigoHistorico,
            int codigoConvenio, int codigoContaCorrente, string linhasArquivo) : base(repositorioBase, codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        protected override void LerArquivoRetorno()
        {
            // The U list is filled before the base reading runs, so anything that reading triggers
            // can already see it.
            _registrosU = new LeitorBancario<U>(_linhasArquivo).LerInformacoes();
            base.LerArquivoRetorno();
        }
    }
}
