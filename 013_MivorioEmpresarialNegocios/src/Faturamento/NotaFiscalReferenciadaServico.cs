/*
 * Records a referenced note through FaturamentoRepositorio, choosing the call by the runtime type
 * of the INotaFiscalReferenciada. A NotaFiscalReferenciada returns 0, a
 * NotaFiscalProdutorReferenciado returns the repository's result, and any other type or null
 * throws NotImplementedException.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System;


namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class NotaFiscalReferenciadaServico
    {
        private readonly FaturamentoRepositorio _outrasNotasRepositorio;


        public NotaFiscalReferenciadaServico(IRepositorioBase repositorio)
        {
            _outrasNotasRepositorio = new FaturamentoRepositorio(repositorio);
        }

        public int Gravar(INotaFiscalReferenciada notaFiscalReferenciada)
        {
            // The referenced note has no generated key: the insert returns nothing, so 0 is returned.
            if (notaFiscalReferenciada is NotaFiscalReferenciada)
            {
                _outrasNotasRepositorio.GravarNotaFiscalReferenciada(notaFiscalReferenciada as NotaFiscalReferenciada);
                return 0;
            }

            // Tested after NotaFiscalReferenciada, so an object that is both types takes the first
            // branch.
            if (notaFiscalReferenciada is NotaFiscalProdutorReferenciado)
                return _outrasNotasRepositorio.GravarNotaFiscalProdutorReferenciado(notaFiscalReferenciada as NotaFiscalProdutorReferenciado);

            throw new NotImplementedException();
        }
    }
}
