Placeholder for prgs.xsl, as the KB's build leaves it.
