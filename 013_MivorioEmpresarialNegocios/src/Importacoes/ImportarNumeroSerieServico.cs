/*
 * Reads serial numbers from a spreadsheet and inserts one serial-number record per row for a
 * single item, material and launch. The type argument decides the record built: entry-invoice,
 * other-notes or production-order serial numbers. ImportarNumeroSerie first builds the full list
 * with ObterNumeroSerie, then inserts each element through BuscarImportarNumeroSerieServico. Every
 * record shares the launch, material, user and quantity given to the constructor, and only the
 * serial text changes per row.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Utilitarios;
using System.Collections.Generic;
using System.Data;
using System;

namespace Mivorio.Empresarial.Negocios.Importacoes
{
    public class ImportarNumeroSerieServico<T> where T : class, new()
    {
        #region Propriedades

        private readonly string _caminhoArquivo;
        private readonly int _codigoLancamento;
        private readonly int _codigoMaterial;
        private readonly int _codigoItem;
        private readonly int _codigoUsuario;
        private readonly decimal _quantidadeComprada;
        private readonly BuscarImportarNumeroSerieServico _buscarImportarNumeroSerieServico;

        #endregion

        #region Construtor
        /// <summary>
        /// The purchased quantity is copied unchanged into every generated record.
        /// </summary>
        public ImportarNumeroSerieServico(string caminhoArquivo, int codigoLancamento, int codigoMaterial, int codigoItem, int codigoUsuario, decimal quantidadeComprada, BancoContexto bancoContexto)
        {
            _codigoLancamento = codigoLancamento;
            _codigoMaterial = codigoMaterial;
            _codigoItem = codigoItem;
            _codigoUsuario = codigoUsuario;
            _caminhoArquivo = caminhoArquivo;
            _caminhoArquivo = caminhoArquivo;
            _quantidadeComprada = quantidadeComprada;
            _buscarImportarNumeroSerieServico = new BuscarImportarNumeroSerieServico(bancoContexto);
        }
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Each element is inserted by the overload for its runtime type. Only the three listed
        /// types insert anything, and any other T builds the list but saves nothing.
        /// </summary>
        public void ImportarNumeroSerie(int codigoItemNota = 0) => ObterNumeroSerie(UtilitarioExcel.LerArquivo(_caminhoArquivo), codigoItemNota).ForEach(x =>
        {
            if (typeof(T) == typeof(NotaFiscalEntradaItensNumeroSerie))
                _buscarImportarNumeroSerieServico.InserirNumeroSerie(x as NotaFiscalEntradaItensNumeroSerie);

            if (typeof(T) == typeof(OutrasNotasItensNumeroSerie))
                _buscarImportarNumeroSerieServico.InserirNumeroSerie(x as OutrasNotasItensNumeroSerie);

            if (typeof(T) == typeof(OrdemProducaoItemNumeroSerie))
                _buscarImportarNumeroSerieServico.InserirNumeroSerie(x as OrdemProducaoItemNumeroSerie);
        });

        #endregion

        #region Métodos privados

        /// <summary>
        /// The spreadsheet must have a "Numero Serie" column. One record is produced per data row,
        /// in row order. The material lookup runs once per row with the same material code.
        /// </summary>
        public List<T> ObterNumeroSerie(DataTable arquivo, int codigoItemNota)
        {
            var itensExcel = new List<T>();

            foreach (DataRow row in arquivo.Rows)
            {
                var dadosMaterial = _buscarImportarNumeroSerieServico.BuscarMaterialUnidade(_codigoMaterial);

                itensExcel.Add(InserirDados(row, dadosMaterial, codigoItemNota));
            }

            return itensExcel;
        }
        /// <summary>
        /// The matching builder's result is already of type T, so the ChangeType call hands it back
        /// as T.
        /// </summary>
        private T InserirDados(DataRow row, object dadosMaterial, int codigoItemNota)
        {
            if (typeof(T) == typeof(NotaFiscalEntradaItensNumeroSerie)) return (T)Convert.ChangeType(ObterNumeroSerie(row["Numero Serie"].ToString(), dadosMaterial), typeof(T));

            if (typeof(T) == typeof(OutrasNotasItensNumeroSerie)) return (T)Convert.ChangeType(ObterNumeroSerieOutrasNotas(row["Numero Serie"].ToString(), dadosMaterial, codigoItemNota), typeof(T));

            if (typeof(T) == typeof(OrdemProducaoItemNumeroSerie))  return (T)Convert.ChangeType(ObterNumeroSerieOrdemProducao(row["Numero Serie"].ToString(), dadosMaterial, codigoItemNota), typeof(T));

            return (T)Convert.ChangeType("", typeof(T));
        }

        /// <summary>
        /// The material data must expose the properties "descricaoMaterial" and "descricaoUnidade",
        /// which are read through reflection. The entry-invoice record uses the constructor's item
        /// code and ignores codigoItemNota.
        /// </summary>
        private NotaFiscalEntradaItensNumeroSerie ObterNumeroSerie(string numeroSerie, object dadosMaterial)
        {
            return new NotaFiscalEntradaItensNumeroSerie
                {
                    CodigoEntrada = _codigoLancamento,
                    CodigoItem = _codigoItem,
                    CodigoMaterial = _codigoMaterial,
                    DescricaoMaterial = dadosMaterial.GetType().GetProperty("descricaoMaterial").GetValue(dadosMaterial).ToString(),
                    CodigoUsuario = _codigoUsuario,
                    CodigoUsuarioAtualizou = _codigoUsuario,
                    DataAtualizacao = DateTime.Now,
                    DataCadastro = DateTime.Now,
                    DescricaoNumeroSerie = numeroSerie,
                    DescricaoUnidade = dadosMaterial.GetType().GetProperty("descricaoUnidade").GetValue(dadosMaterial).ToString(),
                    NumeroCnpjImportador = null,
                    NumeroQuantidadeCompra = _quantidadeComprada,
                    Observacao = "",
                };
        }

        /// <summary>
        /// For other notes, the item link comes from the codigoItemNota argument rather than the
        /// constructor's item code.
        /// </summary>
        private OutrasNotasItensNumeroSerie ObterNumeroSerieOutrasNotas(string numeroSerie, object dadosMaterial, int codigoItemNota)
        {
            return new OutrasNotasItensNumeroSerie
            {
                CodigoNota = _codigoLancamento,
                CodigoItemNota = codigoItemNota,
                CodigoMaterial = _codigoMaterial,
                DescricaoMaterial = dadosMaterial.GetType().GetProperty("descricaoMaterial").GetValue(dadosMaterial).ToString(),
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DescricaoNumeroSerie = numeroSerie,
                DescricaoUnidade = dadosMaterial.GetType().GetProperty("descricaoUnidade").GetValue(dadosMaterial).ToString(),
                NumeroQuantidade = _quantidadeComprada,
                Observacao = "",
            };
        }

        /// <summary>
        /// The production-order record stores the launch code as CodigoEntrada. Like other notes,
        /// it links the item through codigoItemNota.
        /// </summary>
        private OrdemProducaoItemNumeroSerie ObterNumeroSerieOrdemProducao(string numeroSerie, object dadosMaterial, int codigoItemNota)
        {
            return new OrdemProducaoItemNumeroSerie
            {
                CodigoEntrada = _codigoLancamento,
                CodigoItemNota = codigoItemNota,
                CodigoMaterial = _codigoMaterial,
                DescricaoMaterial = dadosMaterial.GetType().GetProperty("descricaoMaterial").GetValue(dadosMaterial).ToString(),
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DescricaoNumeroSerie = numeroSerie,
                DescricaoUnidade = dadosMaterial.GetType().GetProperty("descricaoUnidade").GetValue(dadosMaterial).ToString(),
                NumeroQuantidade = _quantidadeComprada,
                Observacao = "",
            };
        }
        #endregion
    }
}
