using LinqToDB;
using Mivorio.Empresarial.BD.Tabelas;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sicofa
{
    public static partial class ArquivoSicofaServico
    {
        /// <summary>
        /// The branch's invoices issued in the period that carry a firearm registration, with
        /// everything the layout reads (registration, product brand, firearm type, model and
        /// calibre, serial number, branch, and the client's city, state and country).
        /// </summary>
        private static List<NotaFiscal> BuscarArmamentoNotaFiscal()
        {
            return _contexto.BuscarTodosRegistros<NotaFiscal>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial
                    && x.DataEmissao >= _dataInicial && x.DataEmissao <= _dataFinal && x.RegistrosArmamentos.Any())
                .LoadWith(x => x.Filial)
                .LoadWith(x => x.NotaFiscalItemNumeroSerie)
                .LoadWith(x => x.Entidade.Cidades.Estados.EnderecosPaises)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Materiais.MateriaisMarcas)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.TiposArmamentos)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.MateriaisModelos)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.CalibresArmamentos)
                .ToList();
        }

        /// <summary>
        /// The same for the branch's other notes, with their document type (it gives the firearm's
        /// situation).
        /// </summary>
        private static List<OutrasNotasEmitidas> BuscarArmamentoOutrasNotas()
        {
            return _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial
                    && x.DataEmissao >= _dataInicial && x.DataEmissao <= _dataFinal && x.RegistrosArmamentos.Any())
                .LoadWith(x => x.Filial)
                .LoadWith(x => x.TipoDocumento)
                .LoadWith(x => x.OutrasNotasItemNumeroSerie)
                .LoadWith(x => x.Entidade.Cidades.Estados.EnderecosPaises)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Materiais.MateriaisMarcas)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.TiposArmamentos)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.MateriaisModelos)
                .LoadWith(x => x.RegistrosArmamentos).ThenLoad(x => x.Armamentos).ThenLoad(x => x.CalibresArmamentos)
                .ToList();
        }
    }
}
