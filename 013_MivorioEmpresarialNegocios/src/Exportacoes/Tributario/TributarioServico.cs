/*
 * Builds fiscal export rows for a Z-reduction, per CFOP or per item, and adjusts them so their
 * rounded ICMS totals match the totals summed from the point-of-sale items. For each tax rate of
 * the reduction it fetches rows, compares the sum of their rounded values with the rounded item
 * total, and puts the whole difference on the row with the largest ICMS. Rows queried with rate
 * "0" are appended afterwards without any adjustment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Repositorio.Exportacoes.Tributario;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Tributario
{
    public class TributarioServico
    {
        private readonly TributarioRepositorio _tributarioRepositorio;
        private readonly IRepositorioBase _repositorioBase;

        public TributarioServico(IRepositorioBase repositorioBase)
        {
            _tributarioRepositorio = new TributarioRepositorio(repositorioBase);
            _repositorioBase = repositorioBase;
        }
        public List<ExportarSaidasPdvCfop> ObterExportacoesSaidaPdvCfop(int codigoReducao, int status)
        {
            var exportacoesSaidaPdv = new List<ExportarSaidasPdvCfop>();            
            _tributarioRepositorio.ObterAliquotasReducaoZ(codigoReducao).ForEach(aliquota =>
            {
                // The rate is passed as text with a dot decimal separator, so a rate printed as
                // "18,00" under a comma culture is sent as "18.00".
                var numAliquota = aliquota.NumeroAliquota.ToString().Replace(',','.');
                var exportacoes = _tributarioRepositorio.ObterExportacoesSaidaPdvCfop(codigoReducao, status, numAliquota);
                // Each row is rounded to two places before summing, so the result can differ from
                // the rounded item total by a few cents.
                var soma = exportacoes.Sum(s => Math.Round(s.ValorIcms, 2));
                var somaIcms = _tributarioRepositorio.ObterSomaIcmsPdvItens(codigoReducao, status, numAliquota);
                // Example: rows 10.004 and 5.006 round to 10.00 and 5.01, summing 15.01; if the
                // item total is 15.02, 0.01 is added to the row with the larger ICMS.
                exportacoes = CalcularImpostoIcmsCfop(soma, Math.Round(somaIcms.GetValueOrDefault(), 2), exportacoes, true);
                exportacoesSaidaPdv.AddRange(exportacoes);
            });

            // Zero-rate rows are added after every rated group and bypass rounding correction.
            exportacoesSaidaPdv.AddRange(_tributarioRepositorio.ObterExportacoesSaidaPdvCfop(codigoReducao, status, "0"));
            
            return exportacoesSaidaPdv.ToList();
        }

        public List<ExportarSaidasPdvItens> ObterExportacoesSaidaPdvItensRegra(int codigoReducao, int status)
        {
            var exportacoesSaidaPdv = new List<ExportarSaidasPdvItens>();
            var aliquotasReducao = _tributarioRepositorio.ObterAliquotasReducaoZ(codigoReducao);
            aliquotasReducao.ForEach(aliquota =>
            {
                var numAliquota = aliquota.NumeroAliquota.ToString().Replace(',', '.');
                var exportacoes = _tributarioRepositorio.ObterExportacoesSaidaPdvItensRegra(codigoReducao, status, numAliquota);
                var soma = exportacoes.Sum(s => Math.Round(s.ValorIcms,2));
                // Both sums are taken before any adjustment, so the ICMS correction below does not
                // affect the base sum.
                var somaBaseIcms = exportacoes.Sum(s => Math.Round(s.ValorBaseIcms, 2));
                var somaIcms = _tributarioRepositorio.ObterSomaIcmsPdvItens(codigoReducao, status, numAliquota);
                var somaBaseIcmsPdvItens =_tributarioRepositorio.ObterSomaBaseIcmsPdvItens(codigoReducao, status, numAliquota);
                exportacoes = CalcularImpostoIcms(soma, Math.Round(somaIcms.GetValueOrDefault(), 2), exportacoes, true);
                // Second pass corrects the ICMS base; rows are again sorted by ValorIcms, so the
                // base difference lands on the row with the largest ICMS, not the largest base.
                exportacoes = CalcularImpostoIcms(somaBaseIcms, Math.Round(somaBaseIcmsPdvItens.GetValueOrDefault(), 2), exportacoes, false);
                exportacoesSaidaPdv.AddRange(exportacoes);
            });

            exportacoesSaidaPdv.AddRange(_tributarioRepositorio.ObterExportacoesSaidaPdvItensRegra(codigoReducao, status, "0"));
            
            // Unlike the CFOP version, the combined result is ordered by material code, mixing
            // zero-rate and rated rows.
            return exportacoesSaidaPdv.OrderBy(o => o.CodigoMaterial).ToList();
        }

        
        private List<ExportarSaidasPdvCfop> CalcularImpostoIcmsCfop(decimal somaIcms, decimal valorIcmsItens, List<ExportarSaidasPdvCfop> exportacoes, bool ehIcms)
        {
            var lstExportacoes = new List<ExportarSaidasPdvCfop>();
            // Equal totals leave the rows and their order untouched; only differing totals trigger
            // sorting and adjustment.
            if (somaIcms != valorIcmsItens)
            {
                var diferenca = (somaIcms - valorIcmsItens);
                // Absolute value of the difference; the direction is chosen by the comparison
                // below instead of the sign.
                diferenca = diferenca < 0 ? (diferenca * -1) : diferenca;
                // Sorting descending puts the row with the largest ICMS first, which is the only
                // row the add or subtract helpers change.
                exportacoes = exportacoes.OrderByDescending(o => o.ValorIcms)
                    .ToList();
                // Rows summing below the item total get the difference added; rows summing above
                // get it subtracted.
                if (somaIcms < valorIcmsItens)
                {
                    exportacoes = SomarValoresImpostosCfop(exportacoes, diferenca);
                }
                else
                {
                    exportacoes = SubtrairValoresImpostosCfop(exportacoes, diferenca);         
                }

            }
            lstExportacoes.AddRange(exportacoes);
            return lstExportacoes;
        }

        private List<ExportarSaidasPdvItens> CalcularImpostoIcms(decimal somaIcms, decimal valorIcmsItens, List<ExportarSaidasPdvItens> exportacoes, bool ehIcms)
        {
            var lstExportacoes = new List<ExportarSaidasPdvItens>();
            if (somaIcms != valorIcmsItens)
            {
                var diferenca = (somaIcms - valorIcmsItens);
                diferenca = diferenca < 0 ? (diferenca * -1) : diferenca;
                // Same correction as the CFOP version, with ehIcms choosing whether ICMS or its
                // base is adjusted.
                exportacoes = exportacoes.OrderByDescending(o => o.ValorIcms)
                    .ToList();
                if (somaIcms < valorIcmsItens)
                {
                    exportacoes = SomarValoresImpostos(exportacoes, diferenca, ehIcms);
                }
                else
                {
                    exportacoes = SubtrairValoresImpostos(exportacoes, diferenca, ehIcms);
                }

            }
            lstExportacoes.AddRange(exportacoes);
            return lstExportacoes;
        }

        private List<ExportarSaidasPdvItens> SubtrairValoresImpostos(List<ExportarSaidasPdvItens> exportacoes, decimal diferenca, bool ehIcms)
        {
            if (ehIcms)
            {
                // Only the first row changes; the list needs at least one row, since
                // FirstOrDefault on an empty list gives null here.
                exportacoes.FirstOrDefault().ValorIcms -= diferenca;
            }
            else
            {
                exportacoes.FirstOrDefault().ValorBaseIcms -= diferenca;
            }
            
            return exportacoes;
        }

        private List<ExportarSaidasPdvItens> SomarValoresImpostos(List<ExportarSaidasPdvItens> exportacoes, decimal diferenca, bool ehIcms)
        {
            if (ehIcms)
            {
                exportacoes.FirstOrDefault().ValorIcms += diferenca;
            }
            else
            {
                exportacoes.FirstOrDefault().ValorBaseIcms += diferenca;

            }

            return exportacoes;
        }

        private List<ExportarSaidasPdvCfop> SubtrairValoresImpostosCfop(List<ExportarSaidasPdvCfop> exportacoes, decimal diferenca)
        {
            // Lowers the first, largest-ICMS row so the group total drops by exactly the
            // difference.
            exportacoes.FirstOrDefault().ValorIcms -= diferenca;
            
            return exportacoes;
        }

        private List<ExportarSaidasPdvCfop> SomarValoresImpostosCfop(List<ExportarSaidasPdvCfop> exportacoes, decimal diferenca)
        {
            exportacoes.FirstOrDefault().ValorIcms += diferenca;
            
            return exportacoes;
        }

        public List<ExportarSaidasPdvItens> ObterExportacoesSaidaPdvItens(int codigoReducao)
        {
            return _tributarioRepositorio.ObterExportacoesSaidaPdvItens(codigoReducao);
        }

    }
}
