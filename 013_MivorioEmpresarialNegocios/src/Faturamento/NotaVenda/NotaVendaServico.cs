/*
 * Service that reads and updates the items and header of a sales note through the repository built
 * in the constructor. It applies subgroup quantity discounts across a note's items, records
 * checked quantities, counts items still unchecked, returns an item's CFOP description, and
 * appends technical-sheet component lines to the note's observation. Each method loads its data
 * from the repository, changes it in memory and writes it back item by item. The discount methods
 * also create their own material lookup services from the IoC kernel's BancoContexto on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Enums;
using Mivorio.Empresarial.Entities.Estoque;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Administracao;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaVenda;
using Mivorio.Empresarial.Repositorio.Faturamentos.Orcamentos;
using Mivorio.Empresarial.Repositorio.Materiais;



namespace Mivorio.Empresarial.Negocios.Faturamento.NotaVenda
{
    public class NotaVendaServico
    {
        private readonly Repositorio.Faturamentos.NotaVenda.NotaVendaRepositorio _notaVendaRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;

        /// <summary>
        /// Both repositories are built over the same repositorioBase, so note and material reads
        /// share one underlying access object.
        /// </summary>
        public NotaVendaServico(IRepositorioBase repositorioBase)
        {
            _notaVendaRepositorio = new Repositorio.Faturamentos.NotaVenda.NotaVendaRepositorio(repositorioBase);
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
        }

        public string RetornaCfopDoItem(int codigoLancamento, int codigoItem)
        {
            var listaItensVenda = _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento);
            // The item code must match exactly one item of the note, because SingleOrDefault
            // throws when several match.
            return listaItensVenda.Where(item => item.CodigoItem == codigoItem).SingleOrDefault().DescricaoCfop;
        }

        /// <summary>
        /// Sums the quantities of all note items whose material shares the given material's
        /// subgroup and looks up the discount percentage for that combined quantity. The percentage
        /// is written to every item of the subgroup, so tiers are reached by the group total rather
        /// than by single items.
        /// </summary>
        public void ValidarDescontoQuantidadeSubGrupo(int codigoLancamento, int codigoMaterial)
        {
            Repositorio.Estoque.Cadastros.BuscaMaterialServico materialServico = new Repositorio.Estoque.Cadastros.BuscaMaterialServico(IoC.Kernel.Get<BancoContexto>());

            var dadosMaterial = materialServico.BuscarMaterial(Convert.ToInt64(codigoMaterial));

            // An unknown material code leaves the note untouched.
            if (dadosMaterial != null)
            {
                // Runs one material lookup per note item to learn its subgroup.
                var listaItens = _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento)
                    .Where(x => materialServico.BuscarMaterial(Convert.ToInt64(x.CodigoMaterial)).CodigoSubGrupo == dadosMaterial.CodigoSubGrupo).ToList();

                var quantidadeItem = listaItens.Sum(x => x.Quantidade);

                var PercentualDescontoSubGrupoQuantidade = new MaterialSubGrupoDescontoQuantidadeServico(IoC.Kernel.Get<BancoContexto>())
                    .ObterPercentualDescontoPorQuantidadeSubGrupo(dadosMaterial.CodigoSubGrupo, quantidadeItem);

                // A zero percentage keeps whatever discount the items already had; it does not
                // clear it.
                if (PercentualDescontoSubGrupoQuantidade > 0)
                {
                    foreach (var item in listaItens)
                    {
                        item.PorcentagemDesconto = PercentualDescontoSubGrupoQuantidade;
                        // Example: ValorTotal 300 at 5 percent gives ValorDescontoItem 15.
                        item.ValorDescontoItem = (item.ValorTotal * item.PorcentagemDesconto) / 100;
                        _notaVendaRepositorio.AtualizarItemNotaVenda(item);
                    }
                }
            }
        }

        public void AtualizarListaItemNotaVendaConferir(List<DadosNotaFiscalItensConferir> listaProdutos)
        {
            // Items are saved one at a time, and codes with no stored item are skipped by the
            // method below.
            listaProdutos.ForEach(x => { AtualizarItemNotaVendaConferir(x); });
        }

        public void AtualizarItemNotaVendaConferir(DadosNotaFiscalItensConferir produto)
        {
            var notaVendaItem = _notaVendaRepositorio.ObterNotaVendaItem(produto.Codigo);

            if (notaVendaItem != null)
            {
                notaVendaItem.QuantidadeConferida = produto.QuantidadeConferida;
                // Conferido is true only on an exact match: expected 10 with 8 or 12 checked stays
                // false.
                notaVendaItem.Conferido = produto.Quantidade == produto.QuantidadeConferida;
                _notaVendaRepositorio.AtualizarItemNotaVenda(notaVendaItem);
            }
        }

        /// <summary>
        /// Calls the validation once per item, so a subgroup with n items is recalculated n times.
        /// Quantities are not changed along the way, so every pass writes the same values.
        /// </summary>
        public void RecalcularDescontoQuantidadeSubGrupoItensNota(int codigoLancamento)
        {
            var listaItens = _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento);

            listaItens.ToList().ForEach(x =>
            {
                ValidarDescontoQuantidadeSubGrupo(codigoLancamento, Convert.ToInt32(x.CodigoMaterial));
            });
        }

        /// <summary>
        /// Returns the number of items not yet marked as checked, as a decimal.
        /// </summary>
        public decimal QuantidaProdutosAConferir(int codigoLancamento)
        {
            return _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento).Count(x => x.Conferido == false);
        }

        public string AtualizaObservacaoNotaVendaComFichaTecnica(string observacao, long codigoMaterial, int codigoLancamento, double nrQuantidade)
        {
            var listaFichaTecnica = _materialRepositorio.ObterListaViewMaterialPorGerarItemNfe(codigoMaterial, true);

            foreach (var dadosFichaTecnica in listaFichaTecnica)
            {
                // Multiplies the per-unit component quantity by the sold quantity, rounds with N0
                // in the current culture and turns commas into dots. Example: 2 per unit times 600
                // gives 1200; in a culture with comma group separators N0 gives "1,200", which
                // becomes "1.200".
                string nrQuantidadeFichaTecnica = (dadosFichaTecnica.NumeroQuantidade * System.Convert.ToDecimal(nrQuantidade)).ToString("N0").Replace(",",".");
                string textoAdicionar = $"Produto Ficha Tecnica = {dadosFichaTecnica.CodigoMaterialFichaTecnica}-{dadosFichaTecnica.DescricaoMaterialFichaTecnica}, Qtde = {nrQuantidadeFichaTecnica} {dadosFichaTecnica.DescricaoAbreviaturaFichaTecnica}";

                // Calling again with the same data adds nothing. A different quantity produces a
                // different line, and the old line stays.
                if (!observacao.Contains(textoAdicionar))
                {
                    // A line break is inserted only when there is already text, so the first line
                    // has no leading newline.
                    observacao = observacao + (observacao.Length > 0 ? Environment.NewLine : "") + textoAdicionar;
                }
            }

            var notaFiscal = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            // The trimmed text is both saved on the note and returned.
            notaFiscal.Observacao = observacao.Trim();
            _notaVendaRepositorio.AtualizarNotaVenda(notaFiscal);

            return notaFiscal.Observacao;
        }
    }
}
