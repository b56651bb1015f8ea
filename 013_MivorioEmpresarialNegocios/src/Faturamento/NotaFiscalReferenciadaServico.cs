using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using System;


namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class NotaFiscalReferenciadaServico
    {
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;


        public NotaFiscalReferenciadaServico(IRepositorioBase repositorio)
        {
            _outrasNotasRepositorio = new OutrasNotasRepositorio(repositorio);
        }

        /// <summary>
        /// Dispatches on the concrete type. Any other implementation throws
        /// NotImplementedException.
        /// </summary>
        public int Gravar(INotaFiscalReferenciada notaFiscalReferenciada)
        {
            if (notaFiscalReferenciada is NotaFiscalReferenciada)
                return _outrasNotasRepositorio.GravarNotaFiscalReferenciada(notaFiscalReferenciada as NotaFiscalReferenciada);

            if (notaFiscalReferenciada is NotaFiscalProdutorReferenciado)
                return _outrasNotasRepositorio.GravarNotaFiscalProdutorReferenciado(notaFiscalReferenciada as NotaFiscalProdutorReferenciado);

            throw new NotImplementedException();
        }
    }
}
